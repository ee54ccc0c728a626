/*
 * End-to-end checks of the talent page against a running site, signing in each time as the same
 * seeded account. Helpers add experiences and skills through the page's forms and then reload it.
 * Rows reads record ids out of a grid's HTML so tests can compare pages and spot new rows. Because
 * all tests share one account, the profile test restores the original name before it ends.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class TalentPageTests
{
    /// <summary>
    /// Eight hex characters, enough to pick out a just-added experience by its title.
    /// </summary>
    static string Unique() => Guid.NewGuid().ToString("N").Substring(0, 8);

    [Fact]
    public void VisitorIsSentToSignInAndWrongPasswordSignsNobodyIn()
    {
        Assert.Contains("Sign in", new Site().Get("Talents/Default.aspx"));
        Site s = Site.SignedIn("wrong");
        Assert.Contains("Wrong user name or password", s.Html);
        Assert.DoesNotContain("Label11", s.Get("Talents/Default.aspx"));
        s = Site.SignedIn();
        // A fresh Site has no session cookie, so a postback built from copied page state lands
        // back on the sign-in page.
        Assert.Contains("Sign in", new Site { Html = s.Html, Page = s.Page }.Post("Button2", "Add experience"));
    }

    [Fact]
    public void SignedInTalentSeesFilledPage()
    {
        string html = Site.SignedIn().Html;
        Assert.Contains("<span id=\"Label11\">Asha Rao</span>", html);
        Assert.Contains("id=\"Image2\" src=\"../images/user/", html);
        foreach (string item in new[] { "India", "Showreel", "Song", "Singer", "Select State", "Select City", "Select SubCategory" })
            Assert.Contains(">" + item + "<", html);
    }

    [Fact]
    public void CountryListsStatesAndStateListsCities()
    {
        Site s = Site.SignedIn();
        // Setting __EVENTTARGET to the list mimics its auto-postback, which refills the dependent
        // state list.
        s.Post("__EVENTTARGET", "DropDownList1", "DropDownList1", "2");
        Assert.Contains(">California<", s.Html);
        Assert.DoesNotContain(">Maharashtra<", s.Html);
        s.Post("__EVENTTARGET", "DropDownList2", "DropDownList2", "3");
        Assert.Contains(">Los Angeles<", s.Html);
        Assert.DoesNotContain(">New York City<", s.Html);
    }

    [Fact]
    public void ProfileUpdateNeedsLocationAndImageAndKeepsImageWithoutUpload()
    {
        Site s = Site.SignedIn();
        string[] profile = { "TextBox1", "Meera", "TextBox2", "Iyer", "TextBox3", "1990-05-01", "TextBox7", "m@x.in", "Button1", "Update" };
        s.Post(profile);
        Assert.Contains("alert('Select Correct Country,State or City')", s.Html);
        s.Post("__EVENTTARGET", "DropDownList1", "DropDownList1", "1");
        s.Post("__EVENTTARGET", "DropDownList2", "DropDownList2", "1");
        // With a location now chosen, a non-image file is rejected and the shown name stays
        // unchanged.
        s.Post(profile.Concat(new[] { "DropDownList3", "1", "FileUpload1", "notes.txt" }).ToArray());
        Assert.Contains("alert('Select an image file", s.Html);
        Assert.Contains(">Asha Rao<", s.Html);
        s.Post(profile.Concat(new[] { "DropDownList3", "1", "FileUpload1", "face.png" }).ToArray());
        Assert.Contains("alert('Successfully updated')", s.Html);
        Assert.Contains(">Meera Iyer<", s.Html);
        string image = Regex.Match(s.Html, "images/user/[^\"]+face\\.png").Value;
        // The stored file must be served back with the exact body that Site.Post uploads.
        Assert.Equal("image", new Site().Get(image));
        // Posting without an upload keeps the earlier image and restores the name that the other
        // tests expect.
        s.Post("TextBox1", "Asha", "TextBox2", "Rao", "TextBox3", "1990-05-01", "Button1", "Update");
        Assert.Contains(">Asha Rao<", s.Html);
        Assert.Contains(image, s.Html);
    }

    [Fact]
    public void ClearEmptiesProfileBoxes()
    {
        Site s = Site.SignedIn();
        s.Post("TextBox1", "a", "TextBox4", "b", "TextBox7", "c", "Button3", "Clear");
        // All seven profile boxes must render with no value attribute.
        Assert.Equal(7, Regex.Matches(s.Html, "name=\"TextBox[1-7]\" id=\"TextBox[1-7]\" />").Count);
    }

    static Site AddExperience(string title, string video)
    {
        Site s = Site.SignedIn();
        // Audio is posted as 0, and the experience test checks that 0 is what lands in the saved
        // row.
        s.Post("DropDownList4", "Theatre", "TextBox8", title, "TextBox10", "Lead", "TextBox9", "Dev", "DropDownList6", video, "DropDownList7", "0", "Button2", "Add experience");
        Assert.Contains("alert('Experience Successfully submitted')", s.Html);
        s.Get("Talents/Default.aspx");
        return s;
    }

    static Site AddSkill(string video)
    {
        Site s = Site.SignedIn();
        s.Post("__EVENTTARGET", "DropDownList8", "DropDownList8", "2");
        Assert.Contains(">Classical<", s.Html);
        Assert.DoesNotContain(">Drama<", s.Html);
        // The category postback has to come first so that subcategory 4 is among the list's
        // options when this form is sent.
        s.Post("DropDownList8", "2", "DropDownList9", "4", "DropDownList10", "Expert", "DropDownList11", video, "DropDownList12", "2", "Button4", "Add skill");
        Assert.Contains("alert('Skill Successfully submitted')", s.Html);
        s.Get("Talents/Default.aspx");
        return s;
    }

    [Fact]
    public void ExperienceIsSavedWithSelectAudioAsNone()
    {
        string title = Unique();
        string row = Regex.Match(AddExperience(title, "1").Html, "<td>Theatre</td><td>" + title + "</td>.*?</tr>", RegexOptions.Singleline).Value;
        Assert.Contains("<td>Showreel</td>", row);
        Assert.Contains("<td>0</td>", row);
    }

    [Fact]
    public void SkillIsSavedWithSelectVideoAsNone()
    {
        string[] before = Rows(Site.SignedIn(), "GridView2");
        Site s = AddSkill("0");
        string id = Rows(s, "GridView2")[0];
        Assert.DoesNotContain(id, before);
        Assert.Contains("<td>" + id + "</td><td>1</td><td>2</td><td>4</td><td>Expert</td><td>0</td><td>2</td><td>Singer</td><td>Playback</td>", s.Html);
    }

    static string[] Rows(Site s, string grid) =>
        Regex.Matches(Regex.Match(s.Html, grid + "\".*?</table>", RegexOptions.Singleline).Value, "audio</a>\\s*</td><td>(\\d+)<").Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// Needs at least two rows on page one and a second page; deleting the first row must leave the
    /// former second row on top.
    /// </summary>
    static void GridPagesDeletesAndPlays(Site s, string grid, string videoPanel, string audioPanel, string audio)
    {
        string[] page1 = Rows(s, grid);
        s.Post("__EVENTTARGET", grid, "__EVENTARGUMENT", "Page$2");
        Assert.NotEmpty(Rows(s, grid));
        Assert.Empty(Rows(s, grid).Intersect(page1));
        s.Post("__EVENTTARGET", grid, "__EVENTARGUMENT", "Page$1");
        s.Click(grid, "video");
        // The newest row, added with video 1, plays showreel.mp4 in the video panel while the
        // audio panel stays hidden.
        Assert.Matches(videoPanel + "\">\\s*<video src=\"\\.\\./media/showreel\\.mp4\"", s.Html);
        Assert.DoesNotContain(audioPanel, s.Html);
        s.Click(grid, "audio");
        Assert.Matches(audioPanel + "\">\\s*<video src=\"" + audio + "\"", s.Html);
        s.Post("__EVENTTARGET", grid, "__EVENTARGUMENT", "Delete$0");
        Assert.Equal(page1[1], Rows(s, grid)[0]);
    }

    [Fact]
    public void ExperienceGridPagesDeletesAndPlays()
    {
        AddExperience(Unique(), "2");
        AddExperience(Unique(), "2");
        // An audio value of 0 renders an empty player source, so the expected source is empty.
        GridPagesDeletesAndPlays(AddExperience(Unique(), "1"), "GridView1", "Panel1", "Panel3", "");
    }

    [Fact]
    public void SkillGridPagesDeletesAndPlays()
    {
        AddSkill("0");
        AddSkill("0");
        // Audio 2 is expected to play voice.mp3.
        GridPagesDeletesAndPlays(AddSkill("1"), "GridView2", "Panel2", "Panel4", "../media/voice.mp3");
    }
}
