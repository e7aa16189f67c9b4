/*
 * In-game UI for the knife game. It colours five level markers by GameManager.CurrentLv and keeps
 * a row of knife icons in step with GameCtrl.KnifeCount, cloning the first icon under UIKnifeGroup
 * as needed. Before a round starts, only as many icons as knives are shown; during it, remaining
 * knives are white and thrown ones black.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SpinJump;

namespace KnifeHit
{
    public class GameScene : SceneCtrl
    {
        public static GameScene instance;

        public Image[] LvPointsArray;

        public Transform UIKnifeGroup;

        Image UIKnifeImg;
        List<Image> UIKnifeList = new List<Image>();

        // Use this for initialization
        void Awake()
        {
            instance = this;

            var transforms = UIKnifeGroup.GetComponentsInChildren<Transform>();
            // Index 1 is the first child, because GetComponentsInChildren includes UIKnifeGroup's
            // own Transform at index 0. The group therefore needs at least one child with an
            // Image.
            UIKnifeImg = transforms[1].GetComponent<Image>();
            UIKnifeList.Add(UIKnifeImg);
        }
        public void CheckLvPoints()
        {
            for (int i = 0; i < 5; i++)
            {
                // Needs at least five entries. For example, CurrentLv 2 colours points 0 and 1
                // amber and the other three light blue.
                LvPointsArray[i].color = i < GameManager.CurrentLv ? new Color32(252, 172, 0, 255) : new Color32(122, 181, 221, 255);
            }
        }
        //检查飞刀ui
        public void CheckKnifeUI()
        {
            //提前实例化
            while (UIKnifeList.Count < GameCtrl.KnifeCount)
            {
                // The list only grows, so icons made for a larger count are reused later.
                var knifeImg = Instantiate(UIKnifeImg, Vector3.zero, Quaternion.identity, UIKnifeGroup);
                UIKnifeList.Add(knifeImg);
            }

            //检查飞刀数目
            if (GameCtrl.Bo_GameStart)
            {
                // Example: with 7 icons and KnifeCount 4, icons 0–3 stay white and 4–6 turn black.
                // Icons hidden at the start stay hidden, since nothing here reactivates them.
                for (int i = 0; i < UIKnifeList.Count; i++)
                {
                    if (i < GameCtrl.KnifeCount)
                    {
                        UIKnifeList[i].color = Color.white;
                    }
                    else
                    {
                        UIKnifeList[i].color = Color.black;
                    }
                }
            }
            else
            {
                //开局
                for (int i = 0; i < UIKnifeList.Count; i++)
                {
                    UIKnifeList[i].color = Color.white;
                    UIKnifeList[i].gameObject.SetActive(i < GameCtrl.KnifeCount);
                }
            }
        }

    }

}
