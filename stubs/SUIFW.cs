// Stand-in for the SUIFW UI framework: no forms are drawn; it keeps the open forms and the language,
// and logs each form shown or closed.
using System.Collections.Generic;
using UnityEngine;

namespace SUIFW
{
    public enum Language { English, Chinese }

    public class UIManager : Singleton<UIManager>
    {
        public readonly List<string> _openForms = new List<string>();

        public static UIManager GetInstance() => _instance;

        public void ShowUIForms(string name)
        {
            _openForms.Add(name);
            Debug.Log("Form shown: " + name);
        }

        public void CloseUIForms(string name)
        {
            _openForms.Remove(name);
            Debug.Log("Form closed: " + name);
        }
    }

    public class LanguageMgr : Singleton<LanguageMgr>
    {
        private Language _language;

        public Language Language
        {
            get { return _language; }
            set
            {
                _language = value;
                Debug.Log("Language set: " + value);
            }
        }

        public static LanguageMgr GetInstance() => _instance;
    }
}
