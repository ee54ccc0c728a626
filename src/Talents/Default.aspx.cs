/*
 * Code-behind for a talent's profile page, shown only to a user with a userid in session. On first
 * load it fills the header, the country/state/city chain, the media, category and subcategory
 * lists, and the experience and skill grids. Postback handlers save the profile, add or delete
 * experience and skill rows, cascade the dependent lists, and play media in modal popups. One
 * AuditionBuilderProperty instance does two jobs: it fetches the data and carries the values each
 * save call sends.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Talents_Default : System.Web.UI.Page
{
    /// <summary>
    /// ASP.NET builds a new page instance for each request, so this object starts fresh every time
    /// and keeps no values between postbacks. Each handler sets the properties it needs and passes
    /// the object to itself, for example UpdateUser(AP).
    /// </summary>
    AuditionBuilderProperty AP = new AuditionBuilderProperty();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A postback whose session has expired is redirected before any handler reads
        // Session["userid"]. Without this check, the Convert calls on that value would fail on a
        // null reference.
        if (IsPostBack && Session["userid"] == null)
        {
            Response.Redirect("~/Visitor/auditionbuilder.aspx");
        }
        if (!IsPostBack)
        {
            if (Session["userid"] != null)
            {
                // These lists and grids are filled only on the first request; postbacks rely on
                // view state to restore them. State and city get only their placeholder here and
                // are filled later by the cascade handlers.
                FillData();
                FillCountryList();
                FillState();
                FillCity();
                FillVideolist();
                FillAudiolist();
                FillCategory();
                FillSubcategory();
                FillExpGrid();
                FillSkillGrid();
            }
            else
            {
                Response.Redirect("~/Visitor/auditionbuilder.aspx");
            }
        }
    }

    /// <summary>
    /// Only the placeholder is added; real subcategories arrive through FillSubcategorybyCategory
    /// once a category is chosen.
    /// </summary>
    private void FillSubcategory()
    {
        ListItem Li = new ListItem();
        Li.Text = "Select SubCategory";
        Li.Value = "0";
        DropDownList9.Items.Insert(0, Li);
    }
    private void FillSubcategorybyCategory()
    {
        // Subcategories are looked up by the category's display text, not its id. On a rebind,
        // DataBind replaces the old items and the placeholder is inserted again at index 0.
        DropDownList9.DataSource = AP.GetCastingSubcategorybyCategory(DropDownList8.SelectedItem.Text);
        DropDownList9.DataTextField = "casting_subcat_name";
        DropDownList9.DataValueField = "casting_subcat_id";
        DropDownList9.DataBind();
        ListItem Li = new ListItem();
        Li.Text = "Select SubCategory";
        Li.Value = "0";
        DropDownList9.Items.Insert(0, Li);
    }
    private void FillCategory()
    {
        DropDownList8.DataSource = AP.GetCastingCategory();
        DropDownList8.DataTextField="casting_cat_name";
        DropDownList8.DataValueField="casting_cat_id";
        DropDownList8.DataBind();
        ListItem Li = new ListItem();
        Li.Text = "Select Category";
        Li.Value = "0";
        DropDownList8.Items.Insert(0, Li);

    }
    private void FillAudiolist()
    {
        // Convert.ToInt16 throws OverflowException for a userid above 32767. The same limit
        // applies to every other Int16 conversion on this page.
        DropDownList7.DataSource = AP.GetAudiobyUserid(Convert.ToInt16(Session["userid"].ToString()));
        DropDownList7.DataTextField = "audio_title";
        DropDownList7.DataValueField = "audio_id";
        DropDownList7.DataBind();
        ListItem Li = new ListItem();
        Li.Text = "Select Audio";
        Li.Value = "0";
        DropDownList7.Items.Insert(0, Li);

        // The same query runs again for the skills section's list. The single ListItem Li is
        // inserted into both lists.
        DropDownList12.DataSource = AP.GetAudiobyUserid(Convert.ToInt16(Session["userid"].ToString()));
        DropDownList12.DataTextField = "audio_title";
        DropDownList12.DataValueField = "audio_id";
        DropDownList12.DataBind();
        DropDownList12.Items.Insert(0, Li);
    }
    private void FillVideolist()
    {
        DropDownList6.DataSource = AP.GetVideobyUserid(Convert.ToInt16(Session["userid"].ToString()));
        DropDownList6.DataTextField = "video_title";
        DropDownList6.DataValueField = "video_id";
        DropDownList6.DataBind();
        ListItem Li = new ListItem();
        Li.Text = "Select video";
        Li.Value = "0";
        DropDownList6.Items.Insert(0, Li);

        DropDownList11.DataSource = AP.GetVideobyUserid(Convert.ToInt16(Session["userid"].ToString()));
        DropDownList11.DataTextField = "video_title";
        DropDownList11.DataValueField = "video_id";
        DropDownList11.DataBind();
        DropDownList11.Items.Insert(0, Li);
        
    }
    private void FillData()
    {
        // GetUserDatabyUserid is called once for the image and once for the name. Rows[0] throws
        // if the user has no row.
        Image2.ImageUrl = AP.GetUserDatabyUserid(Convert.ToInt16(Session["userid"].ToString())).Rows[0]["profile_image"].ToString();
        Label11.Text = AP.GetUserDatabyUserid(Convert.ToInt16(Session["userid"].ToString())).Rows[0]["user_name"].ToString();
        
    }
    private void FillCity()
    {
        ListItem Li = new ListItem();
        Li.Text = "Select City";
        Li.Value = "0";
        DropDownList3.Items.Insert(0,Li);
    }
    private void FillState()
    {
        ListItem Li = new ListItem();
        Li.Text = "Select State";
        Li.Value = "0";
        DropDownList2.Items.Insert(0, Li);
    }
    public void FillCountryList()
    {
        DropDownList1.DataSource = AP.GetCountries();
        DropDownList1.DataTextField = "country_name";
        DropDownList1.DataValueField = "country_id";
        DropDownList1.DataBind();
        ListItem Li = new ListItem();
        Li.Text = "Select Country";
        Li.Value = "0";
        DropDownList1.Items.Insert(0, Li);
    }
    public void FillStatebyCountry()
    {
        // States are fetched by the country's text. Choosing the placeholder therefore queries for
        // "Select Country".
        DropDownList2.DataSource = AP.GetStateByCountry(DropDownList1.SelectedItem.Text);
        DropDownList2.DataTextField = "state_name";
        DropDownList2.DataValueField = "state_id";
        DropDownList2.DataBind();
        ListItem Li = new ListItem();
        Li.Text = "Select State";
        Li.Value = "0";
        DropDownList2.Items.Insert(0, Li);
    }
    public void FillCitybyState()
    {
        DropDownList3.DataSource = AP.GetCitiesbyState(DropDownList2.SelectedItem.Text);
        DropDownList3.DataTextField = "city_name";
        DropDownList3.DataValueField = "city_id";
        DropDownList3.DataBind();
        ListItem Li = new ListItem();
        Li.Text = "Select City";
        Li.Value = "0";
        DropDownList3.Items.Insert(0, Li);
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // The check compares placeholder text rather than values. Saving is blocked until a real
        // country, state and city are all selected.
        if (DropDownList1.SelectedItem.Text != "Select Country" && DropDownList2.SelectedItem.Text != "Select State" && DropDownList3.SelectedItem.Text != "Select City")
        {
            if (FileUpload1.HasFile)
            {
                if (!IsImageFile(FileUpload1.PostedFile.FileName))
                {
                    Response.Write("<script javascript>alert('Select an image file (jpg, jpeg, png, gif or bmp)');</script>");
                    return;
                }
                // A GUID prefix keeps uploads with the same name from overwriting each other. For
                // example, "me.png" becomes "<guid>me.png" under ../images/user/.
                string Filename = Guid.NewGuid().ToString() + System.IO.Path.GetFileName(FileUpload1.PostedFile.FileName);
                FileUpload1.SaveAs(Server.MapPath("../images/user/" + Filename));
                AP.profile_image = "../images/user/" + Filename;
            }
            else
            {
                // With no new upload, the URL currently shown is saved back, so the existing
                // picture is kept.
                AP.profile_image = Image2.ImageUrl;
            }
            AP.first_name = TextBox1.Text;
            AP.last_name = TextBox2.Text;
            // Convert.ToDateTime throws FormatException when the text is empty or not a date.
            AP.dob = Convert.ToDateTime(TextBox3.Text);
            AP.gender = RadioButtonList1.SelectedItem.Text;
            AP.address = TextBox4.Text;
            AP.country_name = DropDownList1.SelectedItem.Text;
            AP.state_name = DropDownList2.SelectedItem.Text;
            AP.city_name = DropDownList3.SelectedItem.Text;
            AP.pincode = TextBox5.Text;
            AP.ph_no = TextBox6.Text;
            AP.email_id = TextBox7.Text;
            AP.user_id = Convert.ToInt16(Session["userid"].ToString());

            AP.UpdateUser(AP);
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Successfully updated');", true);
            // The header image and name are re-read so they show the data just saved.
            FillData();
        }
        else
        {
            Response.Write("<script javascript>alert('Select Correct Country,State or City');</script>");
        }
    }
    /// <summary>
    /// The decision rests only on the name's extension, compared without regard to case.
    /// "Photo.JPG" gives ".jpg" and passes. A name with no extension gives "" and fails.
    /// </summary>
    private static bool IsImageFile(string fileName)
    {
        string ext = System.IO.Path.GetExtension(System.IO.Path.GetFileName(fileName) ?? "").ToLowerInvariant();
        return ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif" || ext == ".bmp";
    }
    /// <summary>
    /// Only the text boxes are cleared; the dropdowns, gender choice and image keep their values.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        TextBox1.Text = "";
        TextBox2.Text = "";
        TextBox3.Text = "";
        TextBox4.Text = "";
        TextBox5.Text = "";
        TextBox6.Text = "";
        TextBox7.Text = "";
    }
    /// <summary>
    /// This cascade only refills states. The city list keeps its earlier items until a state change
    /// calls FillCitybyState.
    /// </summary>
    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillStatebyCountry();
    }
    protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillCitybyState();
    }
    protected void DropDownList8_SelectedIndexChanged(object sender, EventArgs e)
    {
        FillSubcategorybyCategory();
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        AP.heading = DropDownList4.SelectedItem.Text;
        AP.title = TextBox8.Text;
        AP.role = TextBox10.Text;
        AP.director_name = TextBox9.Text;

        // The placeholder's text maps to id 0, which is passed on as meaning no video. The
        // placeholder's Value is also "0", so this branch gives the same result as converting it.
        if (DropDownList6.SelectedItem.Text != "Select video")
        {
            AP.video_id = Convert.ToInt16(DropDownList6.SelectedItem.Value);
        }
        else
        {
            AP.video_id = 0;
        }

        if (DropDownList7.SelectedItem.Text != "Select Audio")
        {
            AP.audio_id = Convert.ToInt16(DropDownList7.SelectedItem.Value);
        }
        else
        {
            AP.audio_id = 0;
        }
        AP.user_id = Convert.ToInt16(Session["userid"].ToString());
        AP.SubmitExperience(AP);
        Response.Write("<script javascript>alert('Experience Successfully submitted');</script>");
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        // No placeholder check is made here. The placeholder values of "0" go straight through as
        // category and subcategory ids.
        AP.casting_cat_id = Convert.ToInt16(DropDownList8.SelectedItem.Value);
        AP.casting_subcat_id = Convert.ToInt16(DropDownList9.SelectedItem.Value);
        AP.experience = DropDownList10.SelectedItem.Text;

        // This section uses the second pair of media lists, DropDownList11 and DropDownList12,
        // filled alongside the experience lists.
        if (DropDownList11.SelectedItem.Text != "Select video")
        {
            AP.video_id = Convert.ToInt16(DropDownList11.SelectedItem.Value);
        }
        else
        {
            AP.video_id = 0;
        }

        if (DropDownList12.SelectedItem.Text != "Select Audio")
        {
            AP.audio_id = Convert.ToInt16(DropDownList12.SelectedItem.Value);
        }
        else
        {
            AP.audio_id = 0;
        }

        AP.user_id = Convert.ToInt16(Session["userid"].ToString());
        AP.SubmitSkills(AP);
        Response.Write("<script javascript>alert('Skill Successfully submitted');</script>");
    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // The row's data key identifies the experience record to delete. The grid is then rebound
        // so the deleted row disappears.
        AP.DeleteExperience(Convert.ToInt16(GridView1.DataKeys[e.RowIndex].Value));
        FillExpGrid();
    }
    private void FillExpGrid()
    {
        GridView1.DataSource = AP.GetTalentExperiencebyid(Convert.ToInt16(Session["userid"].ToString()));
        GridView1.DataBind();
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The page index is set before rebinding, because the grid's data source is not kept
        // between requests.
        GridView1.PageIndex = e.NewPageIndex;
        FillExpGrid();
    }
    protected void GridView2_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridView2.PageIndex = e.NewPageIndex;
        FillSkillGrid();
    }
    private void FillSkillGrid()
    {
        GridView2.DataSource = AP.GetTalentSkillsbyid(Convert.ToInt16(Session["userid"].ToString()));
        GridView2.DataBind();
    }
    protected void GridView2_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        AP.DeleteSkills(Convert.ToInt16(GridView2.DataKeys[e.RowIndex].Value));
        FillSkillGrid();
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "video")
        {
            // The CommandArgument carries the media path. It is copied through AP only to reach
            // the player before the popup opens.
            AP.video_path = e.CommandArgument.ToString();
            QuickTime1.VideoURL = AP.video_path;
            ModalPopupExtender1.Show();
        }

        // This is a separate if, not an else. Only one command name can match per event, so only
        // one popup opens.
        if (e.CommandName == "audio")
        {
            AP.audio_path = e.CommandArgument.ToString();
            QuickTime2.VideoURL = AP.audio_path;
            ModalPopupExtender3.Show();
        }
    }
    /// <summary>
    /// This mirrors GridView1_RowCommand, using the skill grid's own players and popups.
    /// </summary>
    protected void GridView2_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "video")
        {
            AP.video_path = e.CommandArgument.ToString();
            QuickTime3.VideoURL = AP.video_path;
            ModalPopupExtender2.Show();
        }

        if (e.CommandName == "audio")
        {
            AP.audio_path = e.CommandArgument.ToString();
            QuickTime4.VideoURL = AP.audio_path;
            ModalPopupExtender4.Show();
        }
    }
}
