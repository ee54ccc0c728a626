<%@ Page Language="C#" %>
<%-- The plain sign-in standing in for the site's visitor part. --%>
<script runat="server">
    protected void Button1_Click(object sender, EventArgs e)
    {
        System.Data.DataTable Dt = new AuditionBuilderDataservices().GetUserbyLogin(TextBox1.Text, TextBox2.Text);
        if (Dt.Rows.Count == 0)
        {
            Label1.Text = "Wrong user name or password";
            return;
        }
        Session["userid"] = Dt.Rows[0]["user_id"];
        Response.Redirect("~/Talents/Default.aspx");
    }
</script>
<html>
<body>
    <form id="form1" runat="server">
        User name <asp:TextBox ID="TextBox1" runat="server" />
        Password <asp:TextBox ID="TextBox2" runat="server" TextMode="Password" />
        <asp:Button ID="Button1" runat="server" Text="Sign in" OnClick="Button1_Click" />
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>
