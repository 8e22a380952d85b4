/*
 * Sets a Text or Image from LocialManager once, in Start. For keys containing img_, the looked-up
 * string is used as a Resources sprite path; for other keys it becomes the Text itself. Later
 * language changes are not picked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class Locializer : MonoBehaviour
{
        public string LangKey;
        private Text locialText;
        private Image locialImg;

        void Start()
        {
                if (LangKey.Contains("img_"))
                {
                        locialImg = GetComponent<Image>();
                        locialImg.sprite = Resources.Load<Sprite>(Singleton<LocialManager>.Instance.GetLocialLang(LangKey));
                }
                else
                {
                        locialText = GetComponent<Text>();
                        locialText.text = Singleton<LocialManager>.Instance.GetLocialLang(LangKey);
                }
        }
}
