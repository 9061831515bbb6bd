/*
 * Sets up and runs one game session. Awake loads the saved language and makes sure a single
 * StaticData object exists. Start then builds the database, globe colliders, UI windows and
 * missiles in a fixed order. After that it starts either one numbered tutorial scene with a few
 * coroutines, or a normal game with the full set of timed background coroutines. Calendar text is
 * currentDateTime plus a day offset, formatted by StaticData.gameLanguageCode. Most state is
 * shared through fields of this partial class and the Database.instance singleton, so the call
 * order in Start matters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

using LitJson;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Formats the date daySinceStart days after currentDateTime and returns the same text as
    /// GetDateByLang(daySinceStart) for the same state. Codes 0, 1 and 7 give year first, with
    /// suffix characters. Every other code gives "day / month abbreviation / year". Numbers are not
    /// zero-padded, so for currentDateTime 2020-01-30 and daySinceStart 3, code 0 gives "2020년 2월
    /// 2일" and the default branch gives "2 / Feb / 2020".
    /// </summary>
    private string GetDateByLang()
    {
        // Each branch of the chain below assigns this once, and the final else catches every
        // unlisted code, so it never comes back empty.
        string a = string.Empty;
        if(StaticData.gameLanguageCode == 0)
        {
            // AddDays is evaluated again for each part, but always with the same inputs, so year,
            // month and day agree. AddDays throws ArgumentOutOfRangeException if the offset pushes
            // the date outside DateTime's range.
            a = currentDateTime.AddDays(daySinceStart).Year + "년 " + currentDateTime.AddDays(daySinceStart).Month + "월 " + currentDateTime.AddDays(daySinceStart).Day + "일";
        }
        else if(StaticData.gameLanguageCode == 1)
        {
            // Codes 1 and 7 produce identical 年/月/日 text, e.g. "2020年 2月 2日".
            a = currentDateTime.AddDays(daySinceStart).Year + "年 " + currentDateTime.AddDays(daySinceStart).Month + "月 " + currentDateTime.AddDays(daySinceStart).Day + "日";
        }
        else if (StaticData.gameLanguageCode == 4)
        {
            // Holds the month abbreviation. It could only stay empty for a month outside 1 to 12,
            // which DateTime.Month never returns.
            string space = string.Empty;
            // Month is 1-based, so case 1 is January; each case maps one month to the abbreviation
            // for this language code.
            switch (currentDateTime.AddDays(daySinceStart).Month)
            {
                case 1:
                    space = "Ene";
                    break;

                case 2:
                    space = "Feb";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Abr";
                    break;

                case 5:
                    space = "May";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jul";
                    break;

                case 8:
                    space = "Ago";
                    break;

                case 9:
                    space = "Sep";
                    break;

                case 10:
                    space = "Oct";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dic";
                    break;
            }

            // Day first, abbreviation in the middle, year last, e.g. day 14 of month 8 in 2021
            // gives "14 / Ago / 2021".
            a = currentDateTime.AddDays(daySinceStart).Day + " / " + space + " / " + currentDateTime.AddDays(daySinceStart).Year;
        }
        else if (StaticData.gameLanguageCode == 5)
        {
            // Same day / month / year layout as the branch above, with this code's own
            // abbreviations such as "Fév" and "Déc".
            string space = string.Empty;
            switch (currentDateTime.AddDays(daySinceStart).Month)
            {
                case 1:
                    space = "Jan";
                    break;

                case 2:
                    space = "Fév";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Avr";
                    break;

                case 5:
                    space = "Mai";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jui";
                    break;

                case 8:
                    space = "Aoû";
                    break;

                case 9:
                    space = "Sep";
                    break;

                case 10:
                    space = "Oct";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Déc";
                    break;
            }

            // With a date of 3 March 2022 this yields "3 / Mar / 2022".
            a = currentDateTime.AddDays(daySinceStart).Day + " / " + space + " / " + currentDateTime.AddDays(daySinceStart).Year;
        }
        else if (StaticData.gameLanguageCode == 6)
        {
            // Another day-first branch; only the month table differs, e.g. month 10 becomes "Okt".
            string space = string.Empty;
            switch (currentDateTime.AddDays(daySinceStart).Month)
            {
                case 1:
                    space = "Jan";
                    break;

                case 2:
                    space = "Feb";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Apr";
                    break;

                case 5:
                    space = "Mai";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jul";
                    break;

                case 8:
                    space = "Aug";
                    break;

                case 9:
                    space = "Sep";
                    break;

                case 10:
                    space = "Okt";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dez";
                    break;
            }

            a = currentDateTime.AddDays(daySinceStart).Day + " / " + space + " / " + currentDateTime.AddDays(daySinceStart).Year;
        }
        else if (StaticData.gameLanguageCode == 7)
        {
            // Year-first layout shared with code 1; the text does not depend on which of the two
            // codes is set.
            a = currentDateTime.AddDays(daySinceStart).Year + "年 " + currentDateTime.AddDays(daySinceStart).Month + "月 " + currentDateTime.AddDays(daySinceStart).Day + "日";
        }
        else if (StaticData.gameLanguageCode == 8)
        {
            // Day-first branch whose table maps month 9 to "Set" and month 10 to "Out".
            string space = string.Empty;
            switch (currentDateTime.AddDays(daySinceStart).Month)
            {
                case 1:
                    space = "Jan";
                    break;

                case 2:
                    space = "Fev";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Abr";
                    break;

                case 5:
                    space = "Mai";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jul";
                    break;

                case 8:
                    space = "Ago";
                    break;

                case 9:
                    space = "Set";
                    break;

                case 10:
                    space = "Out";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dez";
                    break;
            }

            a = currentDateTime.AddDays(daySinceStart).Day + " / " + space + " / " + currentDateTime.AddDays(daySinceStart).Year;
        }
        else if (StaticData.gameLanguageCode == 9)
        {
            // Day-first branch whose abbreviations include non-ASCII letters, e.g. month 10
            // becomes "Paź".
            string space = string.Empty;
            switch (currentDateTime.AddDays(daySinceStart).Month)
            {
                case 1:
                    space = "Sty";
                    break;

                case 2:
                    space = "Lut";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Kwi";
                    break;

                case 5:
                    space = "Maj";
                    break;

                case 6:
                    space = "Cze";
                    break;

                case 7:
                    space = "Lip";
                    break;

                case 8:
                    space = "Sie";
                    break;

                case 9:
                    space = "Wrz";
                    break;

                case 10:
                    space = "Paź";
                    break;

                case 11:
                    space = "Lis";
                    break;

                case 12:
                    space = "Gru";
                    break;
            }

            a = currentDateTime.AddDays(daySinceStart).Day + " / " + space + " / " + currentDateTime.AddDays(daySinceStart).Year;
        }
        else if (StaticData.gameLanguageCode == 10)
        {
            // Day-first branch with month 1 as "Gen" and month 6 as "Giu".
            string space = string.Empty;
            switch (currentDateTime.AddDays(daySinceStart).Month)
            {
                case 1:
                    space = "Gen";
                    break;

                case 2:
                    space = "Feb";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Apr";
                    break;

                case 5:
                    space = "Mag";
                    break;

                case 6:
                    space = "Giu";
                    break;

                case 7:
                    space = "Lug";
                    break;

                case 8:
                    space = "Ago";
                    break;

                case 9:
                    space = "Set";
                    break;

                case 10:
                    space = "Ott";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dic";
                    break;
            }

            a = currentDateTime.AddDays(daySinceStart).Day + " / " + space + " / " + currentDateTime.AddDays(daySinceStart).Year;
        }
        else
        {
            // Every language code without its own branch lands here, including 2, 3 and any value
            // above 10 or below 0. It uses the abbreviations Jan to Dec.
            string space = string.Empty;
            switch (currentDateTime.AddDays(daySinceStart).Month)
            {
                case 1:
                    space = "Jan";
                    break;

                case 2:
                    space = "Feb";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Apr";
                    break;

                case 5:
                    space = "May";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jul";
                    break;

                case 8:
                    space = "Aug";
                    break;

                case 9:
                    space = "Sep";
                    break;

                case 10:
                    space = "Oct";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dec";
                    break;
            }

            a = currentDateTime.AddDays(daySinceStart).Day + " / " + space + " / " + currentDateTime.AddDays(daySinceStart).Year;
        }

        // Always a non-empty string built from the offset date.
        return a;
    }

    /// <summary>
    /// Same formatting rules as GetDateByLang(), but the caller supplies the offset from
    /// currentDateTime. That lets any day other than the current one be labelled. specificDay may
    /// be negative, e.g. -1 gives the day before currentDateTime. A value that leaves DateTime's
    /// range makes AddDays throw.
    /// </summary>
    private string GetDateByLang(int specificDay)
    {
        // Assigned by exactly one branch below.
        string a = string.Empty;
        if (StaticData.gameLanguageCode == 0)
        {
            // Year-first format with Korean suffixes, e.g. offset 0 from 2020-02-02 gives "2020년
            // 2월 2일".
            a = currentDateTime.AddDays(specificDay).Year + "년 " + currentDateTime.AddDays(specificDay).Month + "월 " + currentDateTime.AddDays(specificDay).Day + "일";
        }
        else if (StaticData.gameLanguageCode == 1)
        {
            // Matches the code 7 branch character for character.
            a = currentDateTime.AddDays(specificDay).Year + "年 " + currentDateTime.AddDays(specificDay).Month + "月 " + currentDateTime.AddDays(specificDay).Day + "日";
        }
        else if (StaticData.gameLanguageCode == 4)
        {
            // Day-first layout; the month number from the offset date selects the abbreviation.
            string space = string.Empty;
            switch (currentDateTime.AddDays(specificDay).Month)
            {
                case 1:
                    space = "Ene";
                    break;

                case 2:
                    space = "Feb";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Abr";
                    break;

                case 5:
                    space = "May";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jul";
                    break;

                case 8:
                    space = "Ago";
                    break;

                case 9:
                    space = "Sep";
                    break;

                case 10:
                    space = "Oct";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dic";
                    break;
            }

            // Offset date parts are recomputed per part but from one specificDay, so they stay
            // consistent.
            a = currentDateTime.AddDays(specificDay).Day + " / " + space + " / " + currentDateTime.AddDays(specificDay).Year;
        }
        else if (StaticData.gameLanguageCode == 5)
        {
            // Day-first layout with accented abbreviations for months 2, 8 and 12.
            string space = string.Empty;
            switch (currentDateTime.AddDays(specificDay).Month)
            {
                case 1:
                    space = "Jan";
                    break;

                case 2:
                    space = "Fév";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Avr";
                    break;

                case 5:
                    space = "Mai";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jui";
                    break;

                case 8:
                    space = "Aoû";
                    break;

                case 9:
                    space = "Sep";
                    break;

                case 10:
                    space = "Oct";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Déc";
                    break;
            }

            a = currentDateTime.AddDays(specificDay).Day + " / " + space + " / " + currentDateTime.AddDays(specificDay).Year;
        }
        else if (StaticData.gameLanguageCode == 6)
        {
            // Day-first layout; apart from the table it matches the other day-first branches.
            string space = string.Empty;
            switch (currentDateTime.AddDays(specificDay).Month)
            {
                case 1:
                    space = "Jan";
                    break;

                case 2:
                    space = "Feb";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Apr";
                    break;

                case 5:
                    space = "Mai";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jul";
                    break;

                case 8:
                    space = "Aug";
                    break;

                case 9:
                    space = "Sep";
                    break;

                case 10:
                    space = "Okt";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dez";
                    break;
            }

            a = currentDateTime.AddDays(specificDay).Day + " / " + space + " / " + currentDateTime.AddDays(specificDay).Year;
        }
        else if (StaticData.gameLanguageCode == 7)
        {
            // Year-first layout identical to code 1.
            a = currentDateTime.AddDays(specificDay).Year + "年 " + currentDateTime.AddDays(specificDay).Month + "月 " + currentDateTime.AddDays(specificDay).Day + "日";
        }
        else if (StaticData.gameLanguageCode == 8)
        {
            // Day-first branch; months 9 and 10 read "Set" and "Out".
            string space = string.Empty;
            switch (currentDateTime.AddDays(specificDay).Month)
            {
                case 1:
                    space = "Jan";
                    break;

                case 2:
                    space = "Fev";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Abr";
                    break;

                case 5:
                    space = "Mai";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jul";
                    break;

                case 8:
                    space = "Ago";
                    break;

                case 9:
                    space = "Set";
                    break;

                case 10:
                    space = "Out";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dez";
                    break;
            }

            a = currentDateTime.AddDays(specificDay).Day + " / " + space + " / " + currentDateTime.AddDays(specificDay).Year;
        }
        else if (StaticData.gameLanguageCode == 9)
        {
            // Day-first branch with its own three-letter table.
            string space = string.Empty;
            switch (currentDateTime.AddDays(specificDay).Month)
            {
                case 1:
                    space = "Sty";
                    break;

                case 2:
                    space = "Lut";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Kwi";
                    break;

                case 5:
                    space = "Maj";
                    break;

                case 6:
                    space = "Cze";
                    break;

                case 7:
                    space = "Lip";
                    break;

                case 8:
                    space = "Sie";
                    break;

                case 9:
                    space = "Wrz";
                    break;

                case 10:
                    space = "Paź";
                    break;

                case 11:
                    space = "Lis";
                    break;

                case 12:
                    space = "Gru";
                    break;
            }

            a = currentDateTime.AddDays(specificDay).Day + " / " + space + " / " + currentDateTime.AddDays(specificDay).Year;
        }
        else if (StaticData.gameLanguageCode == 10)
        {
            // Day-first branch; month 5 reads "Mag".
            string space = string.Empty;
            switch (currentDateTime.AddDays(specificDay).Month)
            {
                case 1:
                    space = "Gen";
                    break;

                case 2:
                    space = "Feb";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Apr";
                    break;

                case 5:
                    space = "Mag";
                    break;

                case 6:
                    space = "Giu";
                    break;

                case 7:
                    space = "Lug";
                    break;

                case 8:
                    space = "Ago";
                    break;

                case 9:
                    space = "Set";
                    break;

                case 10:
                    space = "Ott";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dic";
                    break;
            }

            a = currentDateTime.AddDays(specificDay).Day + " / " + space + " / " + currentDateTime.AddDays(specificDay).Year;
        }
        else
        {
            // Fallback for every unlisted language code, with English-style abbreviations; e.g.
            // offset 40 from 2021-01-01 gives "10 / Feb / 2021".
            string space = string.Empty;
            switch (currentDateTime.AddDays(specificDay).Month)
            {
                case 1:
                    space = "Jan";
                    break;

                case 2:
                    space = "Feb";
                    break;

                case 3:
                    space = "Mar";
                    break;

                case 4:
                    space = "Apr";
                    break;

                case 5:
                    space = "May";
                    break;

                case 6:
                    space = "Jun";
                    break;

                case 7:
                    space = "Jul";
                    break;

                case 8:
                    space = "Aug";
                    break;

                case 9:
                    space = "Sep";
                    break;

                case 10:
                    space = "Oct";
                    break;

                case 11:
                    space = "Nov";
                    break;

                case 12:
                    space = "Dec";
                    break;
            }

            a = currentDateTime.AddDays(specificDay).Day + " / " + space + " / " + currentDateTime.AddDays(specificDay).Year;
        }

        // Returns the formatted offset date.
        return a;
    }

    /// <summary>
    /// Returns the globe transform stored at the given country index. An index outside
    /// tsCountryOnEarth throws instead of returning null.
    /// </summary>
    public Transform GetCountryOnEarthTutorialOnly(int index)
    {
        return tsCountryOnEarth[index];
    }

    /// <summary>
    /// Keeps worldAverageGDPPC equal to total GDP divided by total population over the first 123
    /// entries of arCountryData. Only countries whose countryStatusItself is Independent or Puppet
    /// are counted. It computes once at once, then recomputes on a timer forever; nothing in the
    /// loop ends it.
    /// </summary>
    private IEnumerator AutoWorldAverageGDPPC()
    {
        // A first pass runs before any wait, so worldAverageGDPPC has a value from the moment the
        // coroutine starts.
        double sumGDPFirst = 0;
        double sumPopFirst = 0;
        for (int i = 0; i < 123; i++)
        {
            // Countries with any other status are left out of both sums, so they move neither the
            // numerator nor the denominator.
            if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Independent || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
            {
                sumGDPFirst += Database.instance.arCountryData[i].GetGDP();
                sumPopFirst += Database.instance.arCountryData[i].countryPopulation;
            }
        }
        // Example: two counted countries with GDP 300 and 100 and populations 10 and 30 give 400 /
        // 40 = 10. If no country qualifies, 0 / 0 yields NaN rather than throwing, because these
        // are doubles.
        worldAverageGDPPC = sumGDPFirst / sumPopFirst;

        // This wait and the one at the top of the loop add up, so the first refresh comes about 22
        // seconds in and later ones every 11 seconds.
        yield return new WaitForSeconds(11);
        while (true)
        {
            // WaitForSeconds counts scaled time, so setting Time.timeScale to 0 also halts these
            // refreshes.
            yield return new WaitForSeconds(11);

            // Sums restart from zero on every pass, so each average reflects only the current
            // data.
            double sumGDP = 0;
            double sumPop = 0;
            for(int i = 0; i < 123; i++)
            {
                if(Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Independent || Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Puppet)
                {
                    sumGDP += Database.instance.arCountryData[i].GetGDP();
                    sumPop += Database.instance.arCountryData[i].countryPopulation;
                }
            }

            // Overwritten in place; anything reading it between passes sees the previous pass's
            // value.
            worldAverageGDPPC = sumGDP / sumPop;
        }
    }

    /// <summary>
    /// Clears attackSelectionLock. Calling it while the flag is already false changes nothing.
    /// </summary>
    private void UnlockCountrySelection()
    {
        attackSelectionLock = false;
    }

    /// <summary>
    /// Loads the saved settings so StaticData.gameLanguageCode is set before anything in Start
    /// reads it. Without a saved file it fills a default settings value instead.
    /// </summary>
    private void InitialLanguageSettings()
    {
        Database.stSettingsSaveData settings = new Database.stSettingsSaveData();
        // ES3 stores the settings under key "settings" in file "SettingsData"; loading needs both
        // names to match what was saved.
        if (ES3.FileExists("SettingsData"))
        {
            settings = ES3.Load<Database.stSettingsSaveData>("settings", "SettingsData");
            // Only the language code is copied out of the loaded settings here.
            StaticData.gameLanguageCode = settings.languageCode;
        }
        else
        {
            // Eleven graphics slots: indexes 0 to 7 and 10 default to 1, and 8 and 9 default to 0.
            settings.graphicsSetting = new int[11];
            for(int i = 0; i < 8; i++)
            {
                settings.graphicsSetting[i] = 1;
            }
            settings.graphicsSetting[8] = 0;
            settings.graphicsSetting[9] = 0;
            settings.graphicsSetting[10] = 1;
            settings.languageCode = 0;
            // Two sound levels, both defaulting to 0.5.
            settings.soundSettings = new float[2];
            settings.soundSettings[0] = 0.5f;
            settings.soundSettings[1] = 0.5f;
        }
    }

    /// <summary>
    /// Runs before Start. The order is language settings first, then ensuring a StaticData object
    /// exists, then db's own Awake, then caching the ResourceObject on this GameObject.
    /// </summary>
    private void Awake()
    {
        InitialLanguageSettings();

        // GameObject.Find matches by name among active objects only, so an existing active
        // StaticData is reused instead of a second one being made.
        if (GameObject.Find("StaticData") == null)
        {
            GameObject staticData = Instantiate(PREF_StaticData, Vector3.zero, Quaternion.Euler(0, 0, 0));
            // Instantiate names the copy with a "(Clone)" suffix; renaming it keeps later
            // Find("StaticData") calls matching.
            staticData.name = "StaticData";
        }

        // db.Awake is invoked by hand here, after StaticData is guaranteed to exist.
        db.Awake();

        // RO is null if this GameObject carries no ResourceObject.
        RO = this.gameObject.GetComponent<ResourceObject>();
    }

    /// <summary>
    /// Builds the session in a fixed order: database and localization, names and difficulty, the
    /// player's country, globe and UI references, colliders, windows, calendar and missiles. Then
    /// it runs either a tutorial scene or the full coroutine set. Last come settings, the
    /// saved-game load and the first label update.
    /// </summary>
    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // First step of Start, ahead of every step below that reads Database.instance.
        Database.instance.InitiateDB();

        LocalizationUI.LoadData();

        LoadFlagChangeData();

        SetCountryNameByLanguage();

        gameMode = 0;

        // Difficulty comes from key "difficulty" in file "DifficultySetting" when that file
        // exists, otherwise Normal.
        if (ES3.FileExists("DifficultySetting"))
        {
            gameDiffiulty = ES3.Load<Database.DifficultyLevel>("difficulty", "DifficultySetting");
        }
        else
        {
            gameDiffiulty = Database.DifficultyLevel.Normal;
        }

        // The player's country code is copied from StaticData, and attack selection starts on that
        // same country.
        Database.instance.myCountryCode = StaticData.selectedStartCountryCode;

        selectedAttackLocationCode = Database.instance.myCountryCode;

        LoadCountryOnEarth();

        InitEffects();

        // Each Find plus GetComponent here throws NullReferenceException if the named object is
        // missing or inactive in the scene.
        UCamera = GameObject.Find("UCamera").GetComponent<Camera>();
        MCamera = Camera.main;

        camPivotScript = GameObject.Find("CameraRotation").GetComponent<CamPivotScript>();

        L_MainGDP = GameObject.Find("TopGDPNum").GetComponent<UILabel>();
        L_MainGDPPC = GameObject.Find("TopGDPPCNum").GetComponent<UILabel>();
        L_MainPop = GameObject.Find("TopPopulationNum").GetComponent<UILabel>();
        L_MainMyCountryName = GameObject.Find("TopCountryName").GetComponent<UILabel>();
        S_MainMyCountryFlag = GameObject.Find("TopFlag").GetComponent<UISprite>();

        L_MainNews = GameObject.Find("BottomWorldNews").GetComponent<UILabel>();
        S_MainNewsFlag = GameObject.Find("BottomWorldNewsFlag").GetComponent<UISprite>();

        GameObject earthOpt = GameObject.Find("Earth_Optimize");
        GameObject earthCopOpt = GameObject.Find("Earth_Optimize_Copied");

        // For every child of Earth_Optimize that has a CountryCollider, each child of its first
        // child gets a trigger SphereCollider. The collider sits at local centre with radius 0.8.
        // Triggers report overlaps without blocking physics movement.
        for (int i = 0; i < earthOpt.transform.childCount; i++)
        {
            if(earthOpt.transform.GetChild(i).GetComponent<CountryCollider>() != null)
            {
                // GetChild(0) requires each such country object to have at least one child;
                // GetChild throws otherwise.
                for (int j = 0; j < earthOpt.transform.GetChild(i).GetChild(0).childCount; j++)
                {
                    SphereCollider sc = earthOpt.transform.GetChild(i).GetChild(0).GetChild(j).gameObject.AddComponent<SphereCollider>();
                    sc.center = Vector3.zero;
                    sc.radius = 0.8f;
                    sc.isTrigger = true;
                }
            }
        }

        InitialCountrySetting();

        InitialAttackPointAdder();
        // Subscribes Nothing, so OnCloseWindowEvent2 has at least one handler from this point on.
        OnCloseWindowEvent2 += Nothing;

        LoadLawData();

        OBJ_RightButtonGroup = GameObject.Find("RBG1");

        OBJ_RightButtonGroup2 = GameObject.Find("RBG2");

        // Must be found while still active, since GameObject.Find skips inactive objects; it is
        // hidden immediately after.
        OBJ_RightButton_Independence = GameObject.Find("RB_Independence");
        OBJ_RightButton_Independence.SetActive(false);

        // The second button group starts closed, and RBG1 is then initialized.
        CloseRBG2();

        InitRGB1();

        OBJ_BasicUI = GameObject.Find("BasicUI");

        // These labels read LocalizationUI, which LoadData filled earlier in Start.
        GameObject.Find("BottomSearchOpenButtonLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("BottomSearchCountryButton");
        GameObject.Find("BottomWorldInfoLabel").GetComponent<UILabel>().text = LocalizationUI.GetItem("BottomWorldInfoButton");

        // Every window and panel below is initialized before the tutorial step or any background
        // coroutine is started.
        InitAttackWindow();
        InitMilitaryWindow();
        InitMissilePartSelectionWindow();
        InitMissileProductionWindow();
        InitProdWarningWindow();
        InitCountryInformationWindow();
        InitPoliticsWindow();
        InitCountryDetailWindow();
        InitDiplomaticWindow();
        InitSearchWindow();
        InitOverviewWindow();
        InitUniversalPopupWindow();
        InitOccupationSelectWindow();
        InitOccupationDescriptionWindow();
        InitVictoryWindow();
        InitLoseWindow();
        InitPhaseOutWindow();
        InitNegotiationSuggestionWindow();
        InitNegotiationPopupPanel();
        InitReceivingNegotiationWindow();
        InitNegotiationMissileProvision();
        InitWrongWindow();
        InitWrongWindowUI();
        InitSaveLoadWindow();
        InitOverseasWeaponWindow();
        InitInstallingMissileWindow();
        InitInstallingBackWindow();
        InitIntelligenceNoticePanel();
        InitIntelligenceCheckDetailPanel();
        InitHireSpyAskPanel();
        InitInvestmentBuyAskPanel();
        InitInvestmentSellAskPanel();
        InitTreatyExitAskPanel();
        InitTutorialWindow();

        InitIndependenceAskPanel();

        InitLeftTop();
        InitCenterGroup();

        InitPathBezier();

        // The calendar starts before the news coroutine and before either the tutorial or the game
        // coroutines.
        StartCalendar();

        StartCoroutine(AutoNews());

        InitialMissiles();

        AddRandomTreaty_Init();

        InitSatellites();

        SetWarPattern();

        // Tutorial runs get a preset spy and one numbered scene. Normal runs get optional custom
        // names and the full coroutine set.
        if (StaticData.isTutorial)
        {
            LoadTutorialInstruction();

            GenTutorialMissiles();

            // The player gets one ready spy: no mission, a fee of 1000000, a 0.5 success rate, no
            // completed missions and picture code 2.
            Database.SpyData temp = new Database.SpyData();
            temp.hasMission = false;
            temp.maintenanceFee = 1000000;
            temp.male = true;
            temp.missionCompleteRate = 0.0f;
            temp.missionSuccessRate = 0.5f;
            // The ID is a SHA-256 string of Time.time's text, so it depends only on when this line
            // runs.
            temp.spyID = StaticData.SHA.GenerateSHA256String(Time.time.ToString());
            temp.spyPictureCode = 2;
            temp.missionCompleted = new List<Database.MissionData>();

            Database.instance.arCountryData[Database.instance.myCountryCode].listSpy.Add(temp);

            OBJ_TutorialWindow.SetActive(true);

            // Scenes 1 to 6 each start the same four coroutines and then call the scene's first
            // tutorial step. Scene 3 also starts AutoRuinedCountryQuene, and scene 6 reshapes
            // treaties first. Any other number starts no coroutine and no step.
            switch (StaticData.loadingTutorialSceneNumber)
            {
                case 1:
                    StartCoroutine(UpdateLawsCo());
                    StartCoroutine(AutoTopStability());
                    StartCoroutine(AutoSerialAttack());
                    StartCoroutine(AutoStockMarket());
                    Tut1001();
                    break;

                case 2:
                    StartCoroutine(UpdateLawsCo());
                    StartCoroutine(AutoTopStability());
                    StartCoroutine(AutoSerialAttack());
                    StartCoroutine(AutoStockMarket());
                    Tut2001();
                    break;

                case 3:
                    StartCoroutine(UpdateLawsCo());
                    StartCoroutine(AutoTopStability());
                    StartCoroutine(AutoSerialAttack());
                    StartCoroutine(AutoStockMarket());
                    StartCoroutine(AutoRuinedCountryQuene());
                    Tut3001();
                    break;

                case 4:
                    StartCoroutine(UpdateLawsCo());
                    StartCoroutine(AutoTopStability());
                    StartCoroutine(AutoSerialAttack());
                    StartCoroutine(AutoStockMarket());
                    Tut4001();
                    break;

                case 5:
                    StartCoroutine(UpdateLawsCo());
                    StartCoroutine(AutoTopStability());
                    StartCoroutine(AutoSerialAttack());
                    StartCoroutine(AutoStockMarket());
                    Tut5001();
                    break;

                case 6:
                    StartCoroutine(UpdateLawsCo());
                    StartCoroutine(AutoTopStability());
                    StartCoroutine(AutoSerialAttack());
                    StartCoroutine(AutoStockMarket());
                    // Only when no type-0 treaty exists at all, a two-member type-0 treaty is
                    // created from random countries.
                    if (Database.instance.listWorldTreaty[0].Count == 0)
                    {
                        List<int> q = new List<int>();
                        // With the type-0 list empty, the inner loop never runs, so q receives
                        // every code from 0 to 122.
                        for (int i = 0; i < 123; i++)
                        {
                            bool isOk = false;
                            for (int j = 0; j < Database.instance.listWorldTreaty[0].Count; j++)
                            {
                                if (Database.instance.listWorldTreaty[0][j].listTreatyMembers.Contains(i))
                                {
                                    isOk = true;
                                }
                            }
                            if (!isOk)
                            {
                                q.Add(i);
                            }
                        }
                        // Code 90 is removed from the candidates and cannot become a member.
                        q.Remove(90);

                        // The integer Random.Range excludes its upper bound, so any entry of q can
                        // be picked. r1 is removed before r2 is drawn, so the two members differ.
                        // q needs at least two entries or the indexing throws.
                        int r1 = q[UnityEngine.Random.Range(0, q.Count)];
                        q.Remove(r1);
                        int r2 = q[UnityEngine.Random.Range(0, q.Count)];
  
                        Database.TreatyGroup treaty1 = new Database.TreatyGroup();
                        treaty1.listTreatyMembers.Add(r1);
                        treaty1.listTreatyMembers.Add(r2);
                        treaty1.hostCode = r1;
                        // The treaty ID is a SHA-256 string of a random float's text; the start
                        // day is the current daySinceStart and the host is r1.
                        treaty1.treatyID = StaticData.SHA.GenerateSHA256String(UnityEngine.Random.Range(0.0f, 1.0f).ToString());
                        treaty1.treatyStartedDay = daySinceStart;
                        treaty1.treatyTypeCode = 0;
                        Database.instance.listWorldTreaty[0].Add(treaty1);
                    }

                    // Removes the player from every type-0 treaty. Each changed entry is assigned
                    // back into the list at the same index.
                    for (int i = 0; i < Database.instance.listWorldTreaty[0].Count; i++)
                    {
                        if (Database.instance.listWorldTreaty[0][i].listTreatyMembers.Contains(Database.instance.myCountryCode))
                        {
                            Database.TreatyGroup t = Database.instance.listWorldTreaty[0][i];
                            t.listTreatyMembers.Remove(Database.instance.myCountryCode);
                            Database.instance.listWorldTreaty[0][i] = t;
                        }
                    }
                    // Same removal of the player across all type-3 treaties.
                    for (int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
                    {
                        if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(Database.instance.myCountryCode))
                        {
                            Database.TreatyGroup t = Database.instance.listWorldTreaty[3][i];
                            t.listTreatyMembers.Remove(Database.instance.myCountryCode);
                            Database.instance.listWorldTreaty[3][i] = t;
                        }
                    }
                    for(int i = 0; i < Database.instance.listWorldTreaty[3].Count; i++)
                    {
                        if (Database.instance.listWorldTreaty[3][i].listTreatyMembers.Contains(46))
                        {
                            Database.TreatyGroup t = Database.instance.listWorldTreaty[3][i];
                            t.listTreatyMembers.Remove(Database.instance.myCountryCode);
                            Database.instance.listWorldTreaty[3][i] = t;
                        }
                    }

                    Tut6001();
                    break;
            }
        }
        else
        {
            // Custom names apply only to new games, not loaded ones. Entry i renames country i, so
            // the saved array must be no longer than arCountryData.
            if(!StaticData.isLoadedgame && ES3.FileExists("CustomCountryName.dat"))
            {
                Database.CustomCountryNameSet[] cstmcntNmSet = ES3.Load<Database.CustomCountryNameSet[]>("nameset", "CustomCountryName.dat");
                for(int i = 0; i < cstmcntNmSet.Length; i++)
                {
                    Database.instance.arCountryData[i].countryName = cstmcntNmSet[i].customName;
                }
                // Runs InitLeftTop again so its output reflects the renamed countries.
                InitLeftTop();
            }

            // The full background coroutine set runs only outside the tutorial, and each one is
            // started exactly once here.
            StartCoroutine(UpdateLawsCo());
            StartCoroutine(AutoUpdateLawsBakcupCo());
            StartCoroutine(AutoBattle());
            StartCoroutine(AutoBattleBackupCo());
            StartCoroutine(AutoTopStability());
            StartCoroutine(AutoRuinedCountryQuene());
            StartCoroutine(AutoGameEndCo());
            StartCoroutine(AutoNaturalDisaster());
            StartCoroutine(AutoLaunchSatellite());
            StartCoroutine(AutoSatelliteLifetime());
            StartCoroutine(AutoAttackCooldownTimer());
            StartCoroutine(AutoTreatyAI_V2());
            StartCoroutine(AutoTreatyExitAI());
            StartCoroutine(AutoNobelPrize());
            StartCoroutine(AutoSerialAttack());
            StartCoroutine(AutoRadiationExposure());
            StartCoroutine(AutoGradualMergenceCheck());
            StartCoroutine(AutoFriendshipManagement());
            StartCoroutine(AutoSetWar());
            StartCoroutine(AutoMDCooldownTime());
            StartCoroutine(AutoNuclearDevelopment());
            StartCoroutine(AutoPlayerMDProduction());
            StartCoroutine(AutoAIMDProduction());
            StartCoroutine(IntelligenceSpawner());
            StartCoroutine(IntelligenceShowCo());
            StartCoroutine(AutoStockMarket());
            StartCoroutine(AutoSpyMissions());
            StartCoroutine(AutoSuddenWar());
            StartCoroutine(AutoNuclearDeveloperAI());
            StartCoroutine(AutoBattleCanceller());
            StartCoroutine(AutoNuclearProductionAI());
            StartCoroutine(AutoSameOfficialLanguageCo());
            StartCoroutine(AutoMissilePartsAI());
            StartCoroutine(AutoEnvironmentPollution());
            StartCoroutine(AutoEnvorinmentProtection());
            StartCoroutine(AutoOccupationCheck());
            StartCoroutine(AutoAllianceFriendship());
            StartCoroutine(AutoNegotiationBlocker());
            StartCoroutine(AutoNegotiationSuggest());
            StartCoroutine(AutoNegotiationShowPopupCo());
            StartCoroutine(OverseasCooltimer());
            StartCoroutine(AutoEnvironmentRecovery());
            StartCoroutine(AutoAINuclearAttack());
            // Starts the world average GDP per capita updater defined above, which computes its
            // first value immediately.
            StartCoroutine(AutoWorldAverageGDPPC());
            StartCoroutine(AutoBattleEnd());
            StartCoroutine(AutoLaunchSatelliteAI());
            StartCoroutine(AutoLawChangeAI());
        }

        // Everything from here runs for both tutorial and normal sessions.
        InitialMissileRenderTextureSetting();

        StartCoroutine(AutoBGM());

        PhaseIn(2.0f);

        // Starts the camera pivot's automatic move toward the player's country on the globe.
        camPivotScript.StartAutoMove(tsCountryOnEarth[Database.instance.myCountryCode].position);

        // Adds the localized "InitialNews" item as a news entry for the player's country.
        AddNews(Database.instance.myCountryCode, LocalizationUI.GetItem("InitialNews"));

        RealismSettings();

        LoadGameSettings();

        GameLoadV0();

        // Set again after GameLoadV0, so the selection uses whatever myCountryCode holds at this
        // point.
        selectedAttackLocationCode = Database.instance.myCountryCode;

        BackCountryColor_All();

        // The top labels start on the player's country.
        UpdateMainLabel(Database.instance.myCountryCode);
    }

    /// <summary>
    /// Sets blockAttackConfirmWindow for about 0.15 seconds of scaled time, then clears it. If two
    /// runs overlap, the first to finish clears the flag while the second is still waiting.
    /// </summary>
    private IEnumerator BlockAttackConfirmWindow()
    {
        blockAttackConfirmWindow = true;
        yield return new WaitForSeconds(0.15f);
        blockAttackConfirmWindow = false;
    }

    /// <summary>
    /// Waits 90 steps of 0.25 seconds, and each step also holds until gameIsRunning is true. The
    /// object is therefore destroyed after at least 22.5 seconds of running game time; a 10-second
    /// stop midway pushes that to about 32.5 seconds.
    /// </summary>
    private IEnumerator AutoFalse(GameObject obj_destroy)
    {
        for (int i = 0; i < 90; i++)
        {
            yield return new WaitForSeconds(0.25f);
            yield return new WaitUntil(() => gameIsRunning == true);
        }

        // Unity's overloaded null check also treats an already destroyed object as null, so
        // nothing is destroyed twice.
        if (obj_destroy != null)
        {
            Destroy(obj_destroy);
        }
    }
}
