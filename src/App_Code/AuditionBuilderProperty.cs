/*
 * Carries one user's profile, experience and skill values as public fields that the data-service
 * methods read, and inherits those methods itself.
 */
using System;

public class AuditionBuilderProperty : AuditionBuilderDataservices
{
    public int user_id, video_id, audio_id, casting_cat_id, casting_subcat_id;
    public DateTime dob;
    public string profile_image, first_name, last_name, gender, address, country_name, state_name, city_name, pincode, ph_no, email_id;
    public string heading, title, role, director_name, experience, video_path, audio_path;
}
