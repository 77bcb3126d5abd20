// Stand-in for UnityEngine.WWWForm: form fields sent url-encoded as a POST body.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public byte[] data
        {
            get
            {
                StringBuilder body = new StringBuilder();
                foreach (var pair in m_fields)
                {
                    if (body.Length > 0)
                        body.Append('&');
                    body.Append(WWW.EscapeURL(pair.Key)).Append('=').Append(WWW.EscapeURL(pair.Value));
                }
                return Encoding.UTF8.GetBytes(body.ToString());
            }
        }
    }
}
