/*
 * Looks up display captions for fields in the objectDesc.xml table under the application base
 * directory. Rows are filtered by field name, an optional parent entity name, and a language id
 * chosen from ConfigurationSetting.Instance.LanguageType. The singleton constructor loads the
 * table, and it is read again whenever RightAligment is set. A found caption gets
 * PersianStringFixer's character swap and then, if a translator is registered for that field name,
 * the translator's rewrite.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace EnterpriseFramework.Entity.Common.Base
{
    public class DescriptionHelper
    {
        Dictionary<string, IFieldTranslator> _fieldTranslator = new Dictionary<string, IFieldTranslator>();

        bool rightAligment = true;
        public bool RightAligment
        {
            get { return rightAligment; }
            set
            {
                rightAligment = value;
                SetData();
            }
        }
        DataSet ds = new DataSet();

        public static DescriptionHelper Instance = new DescriptionHelper();
        private DescriptionHelper()
        {
            SetData();
        }

        /// <summary>
        /// A translator whose FieldName is already registered replaces the earlier one, so the last
        /// one added wins.
        /// </summary>
        public void AddFieldTranslator(IFieldTranslator translator)
        {
            if (_fieldTranslator.ContainsKey(translator.FieldName))
            {
                _fieldTranslator.Remove(translator.FieldName);
            }
            _fieldTranslator.Add(translator.FieldName, translator);
        }

        /// <summary>
        /// A missing file leaves the DataSet empty and any read error is swallowed; either way,
        /// captions then fall back to the field name.
        /// </summary>
        private void SetData()
        {
            try
            {
                var path = AppDomain.CurrentDomain.BaseDirectory + "\\objectDesc.xml";
                if (File.Exists(path))
                    ds.ReadXml(path);
            }
            catch
            {
            }
        }


        public string GetCaption(string fieldName)
        {
            var filter = string.Format("ctl_Object_Name='{0}'", fieldName);

            var res = InnerGetCaption(filter, fieldName);

            return res;
        }

        public string GetCaption(string entityName, string fieldName)
        {
            string filter = string.Format("ctl_Object_Name='{0}' and ctl_Parent_Name ='{1}'", fieldName, entityName);

            var res = InnerGetCaption(filter, fieldName);

            return res;
        }

        private string InnerGetCaption(string filter, string fieldName)
        {
            // Starts as the field name, which is returned when no table is loaded or no row
            // matches; an exception keeps whatever caption was reached before it.
            string caption = fieldName;
            string langId = "d29003e8-fa15-46b3-8a50-dd89164b4f72";
            if (ConfigurationSetting.Instance.LanguageType == LanguageType.English)
                langId = "bf4a8e74-3299-4b74-86a1-e45003d8f202";
            else if (ConfigurationSetting.Instance.LanguageType == LanguageType.Arabic)
                langId = "9BB00951-ECF6-497D-8FF7-7319B48CEF47";
            filter += string.Format("and gnr_Lookup_IdLanguageId='{0}'", langId);
            try
            {
                // With no table loaded, registered translators are not applied either.
                if (ds.Tables.Count > 0)
                {
                    var strings = ds.Tables[0].Select(filter);
                    caption = strings.Length == 0 ? fieldName : strings[0]["ctl_Object_Caption"].ToString();
                    caption = PersianStringFixer.SetValidPesianChar(caption);

                    if (_fieldTranslator.ContainsKey(fieldName))
                    {
                        caption = _fieldTranslator[fieldName].GetTranslate(ConfigurationSetting.Instance.LanguageType, caption);
                    }
                }
            }
            catch
            {
            }

            return caption;
        }

    }
}
