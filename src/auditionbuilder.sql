create table users (user_id serial, user_name text, password text, first_name text, last_name text, dob date, gender text, address text, country_name text, state_name text, city_name text, pincode text, ph_no text, email_id text, profile_image text);
create table countries (country_id serial, country_name text);
create table states (state_id serial, country_id int, state_name text);
create table cities (city_id serial, state_id int, city_name text);
create table videos (video_id serial, user_id int, video_title text, video_path text);
create table audios (audio_id serial, user_id int, audio_title text, audio_path text);
create table casting_categories (casting_cat_id serial, casting_cat_name text);
create table casting_subcategories (casting_subcat_id serial, casting_cat_id int, casting_subcat_name text);
create table talent_experiences (experience_id serial, user_id int, heading text, title text, role text, director_name text, video_id int, audio_id int);
create table talent_skills (skill_id serial, user_id int, casting_cat_id int, casting_subcat_id int, experience text, video_id int, audio_id int);

insert into countries values (1,'India'),(2,'USA');
insert into states values (1,1,'Maharashtra'),(2,1,'Karnataka'),(3,2,'California'),(4,2,'New York');
insert into cities values (1,1,'Mumbai'),(2,1,'Pune'),(3,2,'Bangalore'),(4,3,'Los Angeles'),(5,4,'New York City');
insert into casting_categories values (1,'Actor'),(2,'Singer');
insert into casting_subcategories values (1,1,'Drama'),(2,1,'Comedy'),(3,2,'Classical'),(4,2,'Playback');
insert into users (user_id,user_name,password,first_name,last_name,profile_image) values (1,'talent','talent123','Asha','Rao','../images/user/talent.png');
insert into videos values (1,1,'Showreel','../media/showreel.mp4'),(2,1,'Monologue','../media/monologue.mp4');
insert into audios values (1,1,'Song','../media/song.mp3'),(2,1,'Voice sample','../media/voice.mp3');
