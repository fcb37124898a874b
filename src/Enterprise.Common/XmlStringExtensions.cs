/*
 * Copies text, dropping each character that XML 1.0 does not allow while keeping valid surrogate
 * pairs intact.
 */
using System.Text;
using System.Xml;

namespace Enterprise.Common.XmlSerialization
{
    /// <summary>
    /// Makes text safe to carry in an XML 1.0 document.
    /// </summary>
    public static class XmlStringExtensions
    {
        public static string RemoveInvalidXmlCharacters(this string text)
        {
            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (XmlConvert.IsXmlChar(text[i]))
                {
                    result.Append(text[i]);
                }
                else if (i + 1 < text.Length && XmlConvert.IsXmlSurrogatePair(text[i + 1], text[i]))
                {
                    // The low half is passed first, as IsXmlSurrogatePair expects. A valid pair is
                    // copied whole, and i++ skips its low half. A lone high surrogate matches
                    // neither branch and is dropped.
                    result.Append(text, i++, 2);
                }
            }

            return result.ToString();
        }
    }
}
