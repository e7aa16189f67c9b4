/*
 * Records the default microphone into a looping 10-second clip and reports loudness as the peak
 * absolute amplitude of the latest 128 samples, scaled to 0 to 100. getInstance creates a host
 * GameObject when no instance exists.
 */
using UnityEngine;

/// <summary>
/// 麦克风输入,由采样计算音量
/// </summary>
public class MicroPhoneInput : MonoBehaviour
{
    private static MicroPhoneInput m_instance;

    const int RECORD_TIME = 10;     //循环录音时长(秒)
    const int FREQUENCY = 44100;    //采样率
    const int SAMPLE_SIZE = 128;    //每次取样数

    private AudioClip micRecord;
    private float[] samples = new float[SAMPLE_SIZE];

    public static MicroPhoneInput getInstance()
    {
        if (m_instance == null)
        {
            GameObject micObj = new GameObject("MicObj");
            m_instance = micObj.AddComponent<MicroPhoneInput>();
        }
        return m_instance;
    }

    void Awake()
    {
        m_instance = this;
        //默认麦克风循环录音
        micRecord = Microphone.Start(null, true, RECORD_TIME, FREQUENCY);
    }

    /// <summary>
    /// 音量 0~100: 最近采样的最大振幅
    /// </summary>
    public float Volume
    {
        get
        {
            if (micRecord == null)
            {
                return 0;
            }
            // GetPosition is the write head, so reading starts 129 samples behind it. A position
            // of 100 gives -29, which returns 0; this happens just after start and just after the
            // clip wraps.
            int startPosition = Microphone.GetPosition(null) - (SAMPLE_SIZE + 1);
            if (startPosition < 0)
            {
                return 0;
            }
            micRecord.GetData(samples, startPosition);
            float levelMax = 0;
            for (int i = 0; i < SAMPLE_SIZE; i++)
            {
                float wavePeak = Mathf.Abs(samples[i]);
                if (levelMax < wavePeak)
                {
                    levelMax = wavePeak;
                }
            }
            // Samples lie in -1 to 1, so a peak of 0.35 gives 35, and the result is capped at 100.
            return Mathf.Min(levelMax * 100, 100);
        }
    }
}
