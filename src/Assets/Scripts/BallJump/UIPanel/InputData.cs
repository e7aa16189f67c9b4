/*
 * Holds unlocked ball and map numbers (index plus one) for JSON saving.
 */
using System;
using System.Collections.Generic;

namespace BallJump {

    [Serializable]
    public class InputData
	{
        public List<int> unlockSkinBall = new List<int>();
        public List<int> unlockSkinMap = new List<int>();
    }
}
