/*
 * Drives the site over HTTP like a browser: each instance keeps its own cookies, plus the final
 * URL and HTML of the last response, and posts forms back to that URL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;

class Site
{
    static readonly Uri Base = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");
    readonly HttpClient Http = new HttpClient();
    public Uri Page;
    public string Html;

    public static Site SignedIn(string password = "talent123")
    {
        Site s = new Site();
        s.Get("Visitor/auditionbuilder.aspx");
        s.Post("TextBox1", "talent", "TextBox2", password, "Button1", "Sign in");
        return s;
    }
    public string Get(string path) => Read(Http.GetAsync(new Uri(Base, path)).Result);
    public string Post(params string[] fields)
    {
        var values = new Dictionary<string, string>();
        // Hidden ASP.NET fields such as view state are copied from the last page, then the
        // caller's name/value pairs override them or are added alongside.
        foreach (Match m in Regex.Matches(Html, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            values[m.Groups[1].Value] = m.Groups[2].Value;
        for (int i = 0; i < fields.Length; i += 2)
            values[fields[i]] = fields[i + 1];
        var form = new MultipartFormDataContent();
        foreach (var v in values)
            if (v.Key == "FileUpload1")
                form.Add(new StringContent("image"), v.Key, v.Value);
            else
                form.Add(new StringContent(v.Value), v.Key);
        return Read(Http.PostAsync(Page, form).Result);
    }
    /// <summary>
    /// Finds the postback target in the grid link whose text matches and posts it as the event
    /// target, as clicking that link would.
    /// </summary>
    public string Click(string grid, string text) =>
        Post("__EVENTTARGET", Regex.Match(Html, "&#39;(" + grid + "\\$[^&]+)[^>]+>" + text + "<").Groups[1].Value);
    string Read(HttpResponseMessage r)
    {
        Page = r.RequestMessage.RequestUri;
        return Html = r.Content.ReadAsStringAsync().Result;
    }
}
