using System;

namespace OBTAVEL.Localization
{
    /// <summary> One language's texts, as read from a json or xml file. </summary>
    [Serializable]
    public class LocalizationText
    {
        public LocalTextData[] data;

        /// <summary> "####" for a key the text does not hold. </summary>
        public string this[string key]
        {
            get
            {
                if (data != null)
                {
                    foreach (LocalTextData item in data)
                    {
                        if (item.key == key)
                            return item.text;
                    }
                }
                return "####";
            }
        }
    }

    [Serializable]
    public class LocalTextData
    {
        public string key;
        public string text;
    }
}
