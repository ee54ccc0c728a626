/*
 * Wraps every database call the pages need behind one private helper, which opens a fresh MySQL
 * connection per call, binds the given values as positional parameters and returns the result as a
 * DataTable. The lookup methods return tables for profiles, location lists, casting categories and
 * a user's media, experiences and skills. The update, insert and delete methods go through the
 * same helper and discard the empty table it returns. The only state shared between calls is the
 * connection string, read once.
 */
using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

public class AuditionBuilderDataservices
{
    /// <summary>
    /// Read once when the class is first used; if the AuditionBuilder entry is absent, that first
    /// use fails with a TypeInitializationException.
    /// </summary>
    static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["AuditionBuilder"].ConnectionString;

    private static DataTable Run(string Sql, params object[] Values)
    {
        using (MySqlConnection Con = new MySqlConnection(ConnectionString))
        {
            MySqlCommand Cmd = new MySqlCommand(Sql, Con);
            for (int i = 0; i < Values.Length; i++)
            {
                Cmd.Parameters.AddWithValue("@p" + i, Values[i]);
            }
            DataTable Dt = new DataTable();
            // Fill opens the still-closed connection itself and closes it again, and the using
            // block then disposes it; for statements that return no rows the table simply stays
            // empty.
            new MySqlDataAdapter(Cmd).Fill(Dt);
            return Dt;
        }
    }

    public DataTable GetUserbyLogin(string user_name, string password) =>
        Run("select user_id from users where user_name=@p0 and password=@p1", user_name, password);
    public DataTable GetUserDatabyUserid(int user_id) =>
        Run("select concat_ws(' ',first_name,last_name) as user_name,profile_image from users where user_id=@p0", user_id);
    public DataTable GetCountries() =>
        Run("select * from countries");
    public DataTable GetStateByCountry(string country_name) =>
        Run("select states.* from states join countries using(country_id) where country_name=@p0", country_name);
    public DataTable GetCitiesbyState(string state_name) =>
        Run("select cities.* from cities join states using(state_id) where state_name=@p0", state_name);
    public DataTable GetVideobyUserid(int user_id) =>
        Run("select * from videos where user_id=@p0", user_id);
    public DataTable GetAudiobyUserid(int user_id) =>
        Run("select * from audios where user_id=@p0", user_id);
    public DataTable GetCastingCategory() =>
        Run("select * from casting_categories");
    public DataTable GetCastingSubcategorybyCategory(string casting_cat_name) =>
        Run("select casting_subcategories.* from casting_subcategories join casting_categories using(casting_cat_id) where casting_cat_name=@p0", casting_cat_name);
    public void UpdateUser(AuditionBuilderProperty AP) =>
        Run("update users set first_name=@p0,last_name=@p1,dob=@p2,gender=@p3,address=@p4,country_name=@p5,state_name=@p6,city_name=@p7,pincode=@p8,ph_no=@p9,email_id=@p10,profile_image=@p11 where user_id=@p12",
            AP.first_name, AP.last_name, AP.dob, AP.gender, AP.address, AP.country_name, AP.state_name, AP.city_name, AP.pincode, AP.ph_no, AP.email_id, AP.profile_image, AP.user_id);
    public void SubmitExperience(AuditionBuilderProperty AP) =>
        Run("insert into talent_experiences(user_id,heading,title,role,director_name,video_id,audio_id) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)",
            AP.user_id, AP.heading, AP.title, AP.role, AP.director_name, AP.video_id, AP.audio_id);
    public void SubmitSkills(AuditionBuilderProperty AP) =>
        Run("insert into talent_skills(user_id,casting_cat_id,casting_subcat_id,experience,video_id,audio_id) values(@p0,@p1,@p2,@p3,@p4,@p5)",
            AP.user_id, AP.casting_cat_id, AP.casting_subcat_id, AP.experience, AP.video_id, AP.audio_id);
    /// <summary>
    /// The left joins keep an experience whose video_id or audio_id matches no row, with null
    /// titles and paths, and the highest experience_id comes first.
    /// </summary>
    public DataTable GetTalentExperiencebyid(int user_id) =>
        Run("select e.*,video_title,video_path,audio_title,audio_path from talent_experiences e left join videos using(video_id) left join audios using(audio_id) where e.user_id=@p0 order by experience_id desc", user_id);
    public DataTable GetTalentSkillsbyid(int user_id) =>
        Run("select t.*,casting_cat_name,casting_subcat_name,video_title,video_path,audio_title,audio_path from talent_skills t left join casting_categories using(casting_cat_id) left join casting_subcategories using(casting_subcat_id) left join videos using(video_id) left join audios using(audio_id) where t.user_id=@p0 order by skill_id desc", user_id);
    public void DeleteExperience(int experience_id) =>
        Run("delete from talent_experiences where experience_id=@p0", experience_id);
    public void DeleteSkills(int skill_id) =>
        Run("delete from talent_skills where skill_id=@p0", skill_id);
}
