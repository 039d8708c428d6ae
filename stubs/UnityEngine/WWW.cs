// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP request, done when constructed.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public class WWW : YieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public string text = "";
        public string error;
        /// <summary>
        /// This is always true because the constructor blocks until the request ends. Unity's WWW
        /// runs in the background and is done only later.
        /// </summary>
        public bool isDone => true;

        public WWW(string url) : this(url, null) { }

        /// <summary>GET without a form, url-encoded POST with one.</summary>
        public WWW(string url, WWWForm form)
        {
            try
            {
                var response = form == null
                    ? client.GetAsync(url).GetAwaiter().GetResult()
                    : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
        }
    }
}
