/*
 * A lazily created singleton. On first access it reads skin index and price entries from an XML
 * file in Resources and snapshots each skin's lock state from PlayerPrefs into Infos.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

namespace SpinJump
{
    public class SkinConfig
    {
        private static SkinConfig instance;
        public List<SkinInfo> Infos;
        SkinConfig()
        {
            Infos = new List<SkinInfo>();
            LoadSkinInfo();
        }

        public static SkinConfig Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SkinConfig();
                }
                return instance;
            }
        }

        /// <summary>
        /// Empty; calling it only forces Instance to be created and the file loaded.
        /// </summary>
        public void SetUp()
        {

        }

        public  void LoadSkinInfo()
        {
            Debug.Log("加载信息");
            //配置表
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the parser won't fetch external DTDs or entities.
            xmlDoc.XmlResolver = null;
            TextAsset textAsset = Resources.Load("SpinJumpSkins/SkinInfo") as TextAsset;
            xmlDoc.LoadXml(textAsset.text);
            XmlElement xmlEle = xmlDoc.DocumentElement;
            // Entries are the child elements of the first /SkinInfo/Skins node; the break below
            // skips any later Skins nodes.
            XmlNodeList xmlNodeList = xmlEle.SelectNodes("/SkinInfo/Skins");

            foreach (XmlElement ele in xmlNodeList)
            {
                //从配置表格中获取相应的信息
                foreach (XmlElement e in ele.ChildNodes)
                {
                    //皮肤编号
                    int index = int.Parse(e.GetAttribute("Index"));
                    // A missing or non-numeric Index or Price attribute makes int.Parse throw and
                    // aborts the load.
                    int price = int.Parse(e.GetAttribute("Price"));
                    bool isLock;
                    // Lock state is fixed at load time, so later unlocks are not reflected in
                    // Infos.
                    if (PlayerPrefs.GetInt("SpinJumpskin" + index) == 1)
                    {
                        isLock = false;
                    }
                    else
                    {
                        isLock = true;

                    }
                    SkinInfo skinInfo = new SkinInfo(index, price, isLock);
                    // Infos is not cleared here, so calling LoadSkinInfo again appends a second
                    // copy of every entry.
                    Infos.Add(skinInfo);
                }
                break;
            }
        }
    }
}
