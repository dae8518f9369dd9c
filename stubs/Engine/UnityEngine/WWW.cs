// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient, a GET or a POST of the
// form's fields; a coroutine that yields a WWW waits until it is done (the frame lets the request finish).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;
        string failure;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            request = Send(url, form);
        }

        async Task<string> Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                string body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return body;
            }
            catch (Exception e)
            {
                failure = e.Message;
                return string.Empty;
            }
        }

        public bool isDone { get { return request.IsCompleted; } }

        // The host's frames run faster than the clock: a frame that waits on a request lets it finish
        internal void Wait() { request.Wait(TimeSpan.FromSeconds(15)); }

        public string text { get { return request.IsCompleted ? request.Result : string.Empty; } }

        public string error { get { return request.IsCompleted ? failure : null; } }
    }
}
