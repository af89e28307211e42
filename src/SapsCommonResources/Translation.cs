/*
 * XAML markup extension that turns its Text into a translation through Translator.gettextTranslate
 * when the markup is loaded, so the UI culture of the loading thread at that moment decides the
 * language. A null Text gives null.
 */
using System;
using System.Resources;
using System.Windows.Markup;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace SapsCommonResources
{
    public class Translation : MarkupExtension
    {
        private string text;

        public Translation(){}

        public override object ProvideValue (IServiceProvider provider)
        {
            return Translator.gettextTranslate(text);
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

    }
}
