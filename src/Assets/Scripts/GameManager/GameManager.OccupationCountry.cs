/*
 * Resolves what happens to a country the player has occupied once the player picks one of five
 * outcomes, and runs the window that explains those outcomes. Occupied codes wait in
 * listOccupiedCountryByPlayer, and a coroutine reopens the selection window for the code at index
 * 0. Each outcome handler reads that same index throughout, then closes the window and calls
 * RemoveOccCodeFromList. Every handler stops the target's nuclear program and lowers friendship
 * between the player and a random share of the 123 countries by a difficulty-scaled amount. Each
 * handler then rewrites the target's status in the shared Database singleton, removes its
 * missiles, and deals with the countries it had merged or colonized. The description window pauses
 * the game while it is open by clearing gameIsRunning, which also holds the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public partial class GameManager : MonoBehaviour
{

    /// <summary>
    /// Folds the first queued occupied country straight into the player's country: it is marked
    /// Merged and MyCountry, its own merged countries pass to the player, and its colonies are set
    /// free. Every step indexes listOccupiedCountryByPlayer[0], so the list must hold at least one
    /// code when the button is pressed, or the first access throws.
    /// </summary>
    public void DirectMergenceClicked()
    {
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.NotDeveloping;
        tsCountryOnEarth[listOccupiedCountryByPlayer[0]].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(listOccupiedCountryByPlayer[0]);

        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].myMergeDominant = Database.instance.myCountryCode;

        // updateFrd is the friendship loss and Probability is the chance, per country, of
        // suffering it. Unity's integer Random.Range excludes its upper bound, so Normal gives 15
        // to 19. From VeryEasy to VeryHard, Probability ends at about 0.3, 0.4, 0.4, 0.6 or 0.75.
        // A difficulty outside these five cases leaves updateFrd at 0, so the loop below subtracts
        // nothing.
        int updateFrd = 0;
        float Probability = 0.4f;
        switch (gameDiffiulty)//DifficultyLevel
        {
            case Database.DifficultyLevel.VeryEasy:
                updateFrd = Random.Range(5, 15);
                Probability -= 0.1f;
                break;
            case Database.DifficultyLevel.Easy:
                updateFrd = Random.Range(10, 20);
                break;
            case Database.DifficultyLevel.Normal:
                updateFrd = Random.Range(15, 20);
                break;
            case Database.DifficultyLevel.Hard:
                updateFrd = Random.Range(30, 40);
                Probability += 0.2f;
                break;
            case Database.DifficultyLevel.VeryHard:
                updateFrd = Random.Range(50, 90);
                Probability += 0.35f;
                break;
        }


        // Rolls once for each of the 123 country codes, the player's own included. A roll under
        // Probability costs that country updateFrd friendship in both directions, but only if its
        // countryStatusItself is still Normal.
        for (int i = 0; i < 123; ++i)
        {
            if (Random.Range(0f, 1f) < Probability)
            {
                Debug.Log("i " + i.ToString() + "val " + updateFrd.ToString() + " f " + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i].ToString());
                if (Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal)
                {
                    Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] -= updateFrd;
                    Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] -= updateFrd;
                    // The floor is tested on the player's side only and then written to both
                    // sides, so the pair ends equal at -50. For example, -40 minus a Hard loss of
                    // 35 gives -75, which is clamped to -50.
                    if (Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] < -50)
                    {
                        Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] = -50;
                        Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] = -50;
                    }
                }
                Debug.Log("i " + i.ToString() + "val " + updateFrd.ToString() + " f " + Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i].ToString());
            }
        }

        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatusItself = Database.CountryStatusItself.Merged;
        // Exists keeps the player's merged list free of duplicates when this code is already in
        // it.
        if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Exists(a =>
        {
            if (a == listOccupiedCountryByPlayer[0])
                return true;
            else
                return false;
        }) == false)
        {
            Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Add(listOccupiedCountryByPlayer[0]);
            print("Added Mergence Code " + listOccupiedCountryByPlayer[0]);
        }
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatus = Database.CountryStatus.MyCountry;
        // The target now shows the player's own material, which replaces the one chosen from its
        // status at the start of the method.
        tsCountryOnEarth[listOccupiedCountryByPlayer[0]].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;

        // Each missile entry is copied out, its count set to 0 and written back, because changing
        // a copy of a value-type element would leave the list untouched. The entries stay in the
        // list; only their counts drop.
        for (int k = 0; k < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMissiles.Count; k++)
        {
            CustomStructure.stMissileData tmpSMD = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMissiles[k];
            tmpSMD.count = 0;
            Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMissiles[k] = tmpSMD;
        }
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listArtificialSatellite.Clear();
        DestroyAllMissilesWithMD(listOccupiedCountryByPlayer[0]);


        // Countries the target had merged become the player's. Each is marked Merged, disarmed the
        // same way, added to the player's list if absent, and given the player as myMergeDominant.
        // The target's list is cleared only after the loop, since the loop reads it by index.
        if (Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry.Count > 0)
        {
            for (int i = 0; i < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry.Count; i++)
            {
                int mergedCountryCode = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry[i];
                Database.instance.arCountryData[mergedCountryCode].countryStatusItself = Database.CountryStatusItself.Merged;
                // The material is chosen after countryStatusItself changes, so
                // GetMaterialByCountryStatusWithCode sees Merged.
                tsCountryOnEarth[mergedCountryCode].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(mergedCountryCode);

                for (int k = 0; k < Database.instance.arCountryData[mergedCountryCode].listMyMissiles.Count; k++)
                {
                    CustomStructure.stMissileData tmpSMD = Database.instance.arCountryData[mergedCountryCode].listMyMissiles[k];
                    tmpSMD.count = 0;
                    Database.instance.arCountryData[mergedCountryCode].listMyMissiles[k] = tmpSMD;
                }
                Database.instance.arCountryData[mergedCountryCode].listArtificialSatellite.Clear();


                if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Exists(a =>
                {
                    if (a == mergedCountryCode)
                        return true;
                    else
                        return false;
                }) == false)
                {
                    Database.instance.arCountryData[Database.instance.myCountryCode].listMyMergedCountry.Add(mergedCountryCode);
                    print("Added Mergence Code " + mergedCountryCode);
                }
                Database.instance.arCountryData[mergedCountryCode].countryStatus = Database.CountryStatus.MyCountry;
                Database.instance.arCountryData[mergedCountryCode].myMergeDominant = Database.instance.myCountryCode;
                DestroyAllMissilesWithMD(mergedCountryCode);
            }
            Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry.Clear();
        }

        // The target's colonies are freed. Each returns to Normal with stability 30 and gets a
        // news item naming it and its former ruler. Its friendship is set to -1 toward all 123
        // codes in both directions, its own code included.
        if (Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Count > 0)
        {
            for (int i = 0; i < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Count; i++)
            {
                int _code = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony[i];
                Database.instance.arCountryData[_code].countryStatusItself = Database.CountryStatusItself.Normal;
                tsCountryOnEarth[_code].GetComponent<MeshRenderer>().material = Mat_Nation_Normal;
                Database.instance.arCountryData[_code].countryStability = 30;
                AddNews(_code, LocalizationUI.GetItem("BecomeIndependentMessage").Replace("@1", Database.instance.arCountryData[_code].countryName).Replace("@2", Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryName));
                for (int k = 0; k < 123; ++k)
                {
                    Database.instance.arCountryData[k].friendship[_code] = -1;
                    Database.instance.arCountryData[_code].friendship[k] = -1;
                }
                DestroyAllMissilesWithMD(_code);
            }
            Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Clear();
        }

        AddNewsDirectMergence(Database.instance.myCountryCode, listOccupiedCountryByPlayer[0]);
        CloseOccupationSelectWindow();
        // RemoveOccCodeFromList follows every read of listOccupiedCountryByPlayer[0] in this
        // method, so moving it earlier could make later steps act on a different code.
        RemoveOccCodeFromList();
        PlayAlarmSound1();
    }


    /// <summary>
    /// Starts a gradual merge of the first queued country instead of absorbing it at once. The
    /// target becomes GradualMergence and MyCountry with stability 30, joins the player's gradual
    /// list, and stores the current day as its start. Unlike a direct merge, the target's own
    /// merged countries are left as they are. The friendship penalty also hits every rolled
    /// country, whatever its status.
    /// </summary>
    public void GradualMergenceClicked()
    {
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.NotDeveloping;

        // Ranges here are narrower than for a direct merge. For example, VeryHard loses 22 to 29
        // per hit with a chance of about 0.7, and Hard loses 15 to 29 with a chance of about 0.65.
        int updateFrd = 0;
        float Probability = 0.4f;
        switch (gameDiffiulty)//DifficultyLevel
        {
            case Database.DifficultyLevel.VeryEasy:
                updateFrd = Random.Range(5, 10);
                Probability -= 0.1f;
                break;
            case Database.DifficultyLevel.Easy:
                updateFrd = Random.Range(10, 15);
                break;
            case Database.DifficultyLevel.Normal:
                updateFrd = Random.Range(12, 22);
                break;
            case Database.DifficultyLevel.Hard:
                updateFrd = Random.Range(15, 30);
                Probability += 0.25f;
                break;
            case Database.DifficultyLevel.VeryHard:
                updateFrd = Random.Range(22, 30);
                Probability += 0.3f;
                break;
        }


        for (int i = 0; i < 123; ++i)
        {
            if (Random.Range(0f, 1f) < Probability)
            {
                Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] -= updateFrd;
                Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] -= updateFrd;
                if (Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] < -50)
                {
                    Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] = -50;
                    Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] = -50;
                }
            }
        }
        // The news item is posted before the target's status fields change.
        AddNewsGradualMergence(Database.instance.myCountryCode, listOccupiedCountryByPlayer[0]);

        for (int k = 0; k < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMissiles.Count; k++)
        {
            CustomStructure.stMissileData tmpSMD = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMissiles[k];
            tmpSMD.count = 0;
            Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMissiles[k] = tmpSMD;
        }
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listArtificialSatellite.Clear();



        // The target starts the merge at stability 30, while its freed colonies below get 25.
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStability = 30;

        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatusItself = Database.CountryStatusItself.GradualMergence;
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatus = Database.CountryStatus.MyCountry;
        // Exists keeps the player's gradual list free of duplicates.
        if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry.Exists(a =>
        {
            if (a == listOccupiedCountryByPlayer[0])
                return true;
            else
                return false;
        }) == false)
        {
            Database.instance.arCountryData[Database.instance.myCountryCode].listMyGradualMergingCountry.Add(listOccupiedCountryByPlayer[0]);
            print("Added Gradual Mergence Code " + listOccupiedCountryByPlayer[0]);
        }

        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].myGradualDominant = Database.instance.myCountryCode;
        tsCountryOnEarth[listOccupiedCountryByPlayer[0]].GetComponent<MeshRenderer>().material = Mat_Nation_MyCountry;



        DestroyAllMissilesWithMD(listOccupiedCountryByPlayer[0]);



        // Released colonies get both status fields set to Normal, whereas the direct merge sets
        // only countryStatusItself on them.
        if (Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Count > 0)
        {
            for (int i = 0; i < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Count; i++)
            {
                int _code = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony[i];
                Database.instance.arCountryData[_code].countryStatusItself = Database.CountryStatusItself.Normal;
                Database.instance.arCountryData[_code].countryStatus = Database.CountryStatus.Normal;
                Database.instance.arCountryData[_code].countryStability = 25;
                AddNews(_code, LocalizationUI.GetItem("BecomeIndependentMessage").Replace("@1", Database.instance.arCountryData[_code].countryName).Replace("@2", Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryName));
                for (int k = 0; k < 123; ++k)
                {
                    Database.instance.arCountryData[k].friendship[_code] = -1;
                    Database.instance.arCountryData[_code].friendship[k] = -1;
                }
                DestroyAllMissilesWithMD(_code);
            }
            Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Clear();
        }

        // daySinceStart is stored as the day on which this merge began.
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].gradualMergenceStartedDay = daySinceStart;

        CloseOccupationSelectWindow();
        RemoveOccCodeFromList();
        PlayAlarmSound1();
    }

    /// <summary>
    /// Turns the first queued country into the player's colony. Both status fields become Colony,
    /// its GDP per capita drops by a fifth, and it joins the player's colony list with the player
    /// as myColonyDominant. Countries it had merged become the player's colonies too, and its own
    /// colonies are released. The friendship roll only touches countries that are still Normal.
    /// </summary>
    public void ColonizationClicked()
    {
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.NotDeveloping;
        int updateFrd = 0;
        float Probability = 0.4f;
        // Hard gives a chance of about 0.75 with a loss of 30 to 34, and VeryHard gives about 0.85
        // with a loss of 50 to 79.
        switch (gameDiffiulty)//DifficultyLevel
        {
            case Database.DifficultyLevel.VeryEasy:
                updateFrd = Random.Range(10, 25);
                Probability -= 0.1f;
                break;
            case Database.DifficultyLevel.Easy:
                updateFrd = Random.Range(12, 25);
                break;
            case Database.DifficultyLevel.Normal:
                updateFrd = Random.Range(15, 27);
                break;
            case Database.DifficultyLevel.Hard:
                updateFrd = Random.Range(30, 35);
                Probability += 0.35f;
                break;
            case Database.DifficultyLevel.VeryHard:
                updateFrd = Random.Range(50, 80);
                Probability += 0.45f;
                break;
        }

        for (int i = 0; i < 123; ++i)
        {
            if (Random.Range(0f, 1f) < Probability && Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal)
            {
                Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] -= updateFrd;
                Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] -= updateFrd;
                if (Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] < -50)
                {
                    Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] = -50;
                    Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] = -50;
                }
            }
        }
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatusItself = Database.CountryStatusItself.Colony;
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatus = Database.CountryStatus.Colony;
        // The material is picked after both statuses are set, so the lookup sees Colony.
        tsCountryOnEarth[listOccupiedCountryByPlayer[0]].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(listOccupiedCountryByPlayer[0]);

        // GDPPC is scaled in place, so for example 10000 becomes 8000.
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].GDPPC *= 0.8;

        AddNewsColonization(Database.instance.myCountryCode, listOccupiedCountryByPlayer[0]);

        for (int k = 0; k < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMissiles.Count; k++)
        {
            CustomStructure.stMissileData tmpSMD = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMissiles[k];
            tmpSMD.count = 0;
            Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMissiles[k] = tmpSMD;
        }
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listArtificialSatellite.Clear();
        DestroyAllMissilesWithMD(listOccupiedCountryByPlayer[0]);


        if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Exists(a =>
        {
            if (a == listOccupiedCountryByPlayer[0])
                return true;
            else
                return false;
        }) == false)
        {
            Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Add(listOccupiedCountryByPlayer[0]);
            print("Added Colony Code " + listOccupiedCountryByPlayer[0]);
        }
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].myColonyDominant = Database.instance.myCountryCode;

        // The target's merged countries become colonies of the player. Each gets both statuses set
        // to Colony, a material refreshed from that status, its missiles and satellites removed,
        // and a place in the player's colony list if absent. The target's list is cleared after
        // the loop.
        if (Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry.Count > 0)
        {
            for (int i = 0; i < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry.Count; i++)
            {
                int mergedCode = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry[i];
                Database.instance.arCountryData[mergedCode].countryStatusItself = Database.CountryStatusItself.Colony;
                Database.instance.arCountryData[mergedCode].countryStatus = Database.CountryStatus.Colony;
                tsCountryOnEarth[mergedCode].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(mergedCode);

                for (int k = 0; k < Database.instance.arCountryData[mergedCode].listMyMissiles.Count; k++)
                {
                    CustomStructure.stMissileData tmpSMD = Database.instance.arCountryData[mergedCode].listMyMissiles[k];
                    tmpSMD.count = 0;
                    Database.instance.arCountryData[mergedCode].listMyMissiles[k] = tmpSMD;
                }
                Database.instance.arCountryData[mergedCode].listArtificialSatellite.Clear();

                if (Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Exists(a =>
                {
                    if (a == mergedCode)
                        return true;
                    else
                        return false;
                }) == false)
                {
                    Database.instance.arCountryData[Database.instance.myCountryCode].listMyColony.Add(mergedCode);
                    print("Added Colony Code " + mergedCode);
                }
                DestroyAllMissilesWithMD(mergedCode);
            }
            Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry.Clear();
        }


        // The target's own colonies are released to Normal with friendship -1 toward all codes,
        // and myColonyDominant on each is still written as the player's code.
        if (Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Count > 0)
        {
            for (int i = 0; i < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Count; i++)
            {
                int _code = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony[i];
                Database.instance.arCountryData[_code].myColonyDominant = Database.instance.myCountryCode;
                Database.instance.arCountryData[_code].countryStatusItself = Database.CountryStatusItself.Normal;
                Database.instance.arCountryData[_code].countryStatus = Database.CountryStatus.Normal;
                for (int k = 0; k < 123; ++k)
                {
                    Database.instance.arCountryData[k].friendship[_code] = -1;
                    Database.instance.arCountryData[_code].friendship[k] = -1;
                }
                DestroyAllMissilesWithMD(_code);
            }
            Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Clear();
        }

        CloseOccupationSelectWindow();
        RemoveOccCodeFromList();
        PlayAlarmSound1();
    }


    /// <summary>
    /// Makes the first queued country a puppet with stability 30 and resets its friendship with all
    /// 123 codes to -1 in both directions. Every country it had merged or colonized is released to
    /// Normal with the same -1 reset.
    /// </summary>
    public void PuppetStateClicked()
    {
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.NotDeveloping;
        int updateFrd = 0;
        float Probability = 0.4f;
        // Easy and VeryEasy share a loss of 5 to 14 and differ only in chance: about 0.4 against
        // about 0.3.
        switch (gameDiffiulty)//DifficultyLevel
        {
            case Database.DifficultyLevel.VeryEasy:
                updateFrd = Random.Range(5, 15);
                Probability -= 0.1f;
                break;
            case Database.DifficultyLevel.Easy:
                updateFrd = Random.Range(5, 15);
                break;
            case Database.DifficultyLevel.Normal:
                updateFrd = Random.Range(10, 20);
                break;
            case Database.DifficultyLevel.Hard:
                updateFrd = Random.Range(35, 40);
                Probability += 0.2f;
                break;
            case Database.DifficultyLevel.VeryHard:
                updateFrd = Random.Range(40, 70);
                Probability += 0.35f;
                break;
        }

        for (int i = 0; i < 123; ++i)
        {
            if (Random.Range(0f, 1f) < Probability && Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal)
            {
                Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] -= updateFrd;
                Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] -= updateFrd;
                if (Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] < -50)
                {
                    Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] = -50;
                    Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] = -50;
                }
            }
        }

        // This reset runs after the player-side penalty, and the loop includes the player's code.
        // The target's friendship toward the player, and the player's toward it, therefore ends at
        // -1 whatever the roll did.
        for (int i = 0; i < 123; ++i)
        {
            Database.instance.arCountryData[i].friendship[listOccupiedCountryByPlayer[0]] = -1;
            Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].friendship[i] = -1;
        }

        AddNewsPuppetState(Database.instance.myCountryCode, listOccupiedCountryByPlayer[0]);

        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatusItself = Database.CountryStatusItself.Puppet;
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatus = Database.CountryStatus.Puppet;
        // The material is chosen after both statuses are set to Puppet.
        tsCountryOnEarth[listOccupiedCountryByPlayer[0]].GetComponent<MeshRenderer>().material = GetMaterialByCountryStatusWithCode(listOccupiedCountryByPlayer[0]);
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStability = 30;

        DestroyAllMissilesWithMD(listOccupiedCountryByPlayer[0]);




        // An empty list simply skips its loop, and Clear on an empty list does nothing, so no
        // Count check is needed before either loop.
        for (int i = 0; i < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry.Count; i++)
        {
            int _code = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry[i];
            Database.instance.arCountryData[_code].countryStatusItself = Database.CountryStatusItself.Normal;
            Database.instance.arCountryData[_code].countryStatus = Database.CountryStatus.Normal;
            for (int k = 0; k < 123; ++k)
            {
                Database.instance.arCountryData[k].friendship[_code] = -1;
                Database.instance.arCountryData[_code].friendship[k] = -1;
            }
            DestroyAllMissilesWithMD(_code);
        }
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry.Clear();

        for (int i = 0; i < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Count; i++)
        {
            int _code = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony[i];
            Database.instance.arCountryData[_code].countryStatusItself = Database.CountryStatusItself.Normal;
            Database.instance.arCountryData[_code].countryStatus = Database.CountryStatus.Normal;
            for (int k = 0; k < 123; ++k)
            {
                Database.instance.arCountryData[k].friendship[_code] = -1;
                Database.instance.arCountryData[_code].friendship[k] = -1;
            }
            DestroyAllMissilesWithMD(_code);
        }
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Clear();

        CloseOccupationSelectWindow();

        RemoveOccCodeFromList();

        PlayAlarmSound1();
    }


    /// <summary>
    /// Destroys the first queued country. A news item is posted, both status fields become Dead,
    /// and a nonzero stock-market investment balance is reported as a loss. MakeRuinedCountry then
    /// runs for the target and for each country it had merged or colonized. Map colors are
    /// refreshed through BackCountryColor_All right after the target is ruined.
    /// </summary>
    public void RuinedCountryClicked()
    {
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].nuclearProgram.developmentStatus = Database.NuclearDevelopmentStatus.NotDeveloping;


        // This switch sets the loss per hit, for example 1 to 24 on VeryEasy and 50 to 79 on
        // VeryHard.
        int updateFrd = 0;
        float Probability = 0.4f;
        switch (gameDiffiulty)//DifficultyLevel
        {
            case Database.DifficultyLevel.VeryEasy:
                updateFrd = Random.Range(1, 25);
                Probability -= 0.1f;
                break;
            case Database.DifficultyLevel.Easy:
                updateFrd = Random.Range(5, 28);
                break;
            case Database.DifficultyLevel.Normal:
                updateFrd = Random.Range(10, 30);
                break;
            case Database.DifficultyLevel.Hard:
                updateFrd = Random.Range(20, 40);
              Probability += 0.35f;
                break;
            case Database.DifficultyLevel.VeryHard:
                updateFrd = Random.Range(50, 80);
                Probability += 0.45f;
                break;
        }

        // The roll here uses a fixed 0.35 chance on every difficulty, and only countries that are
        // still Normal are affected.
        for (int i = 0; i < 123; ++i)
        {
            if (Random.Range(0f, 1f) < 0.35f && Database.instance.arCountryData[i].countryStatusItself == Database.CountryStatusItself.Normal)
            {
                Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] -= updateFrd;
                Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] -= updateFrd;
                if (Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] < -50)
                {
                    Database.instance.arCountryData[Database.instance.myCountryCode].friendship[i] = -50;
                    Database.instance.arCountryData[i].friendship[Database.instance.myCountryCode] = -50;
                }
            }
        }

        AddNewsRuinedCountry(Database.instance.myCountryCode, listOccupiedCountryByPlayer[0]);
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatusItself = Database.CountryStatusItself.Dead;
        Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryStatus = Database.CountryStatus.Dead;
        // The loss is shown as "M$ " with two decimals and group separators, and only when the
        // target's investmentBalanceContracts is nonzero.
        if (Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].stockMarket.investmentBalanceContracts != 0)
        {
            AddNewsDomesticOnly(LocalizationUI.GetItem("CountryRuinedInvestmentLoss").Replace("@1", "M$ " + Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].stockMarket.investmentBalanceContracts.ToString("N2")).Replace("@2", Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].countryName));
        }

        MakeRuinedCountry(listOccupiedCountryByPlayer[0]);
        BackCountryColor_All();
        DestroyAllMissilesWithMD(listOccupiedCountryByPlayer[0]);

        // Each merged country and colony of the target is also set to Dead in both fields, ruined
        // through MakeRuinedCountry, and stripped of missiles. These lists are read here but not
        // cleared.
        for (int i = 0; i < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry.Count; i++)
        {
            int _code = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyMergedCountry[i];
            Database.instance.arCountryData[_code].countryStatusItself = Database.CountryStatusItself.Dead;
            Database.instance.arCountryData[_code].countryStatus = Database.CountryStatus.Dead;
            MakeRuinedCountry(_code);
            DestroyAllMissilesWithMD(_code);
        }


        for (int i = 0; i < Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony.Count; i++)
        {
            int _code = Database.instance.arCountryData[listOccupiedCountryByPlayer[0]].listMyColony[i];
            Database.instance.arCountryData[_code].countryStatusItself = Database.CountryStatusItself.Dead;
            Database.instance.arCountryData[_code].countryStatus = Database.CountryStatus.Dead;
            MakeRuinedCountry(_code);
            DestroyAllMissilesWithMD(_code);
            // Each colony gets its own investment-loss news item built from its own balance and
            // name.
            AddNewsDomesticOnly(LocalizationUI.GetItem("CountryRuinedInvestmentLoss").Replace("@1", "M$ " + Database.instance.arCountryData[_code].stockMarket.investmentBalanceContracts.ToString("N2")).Replace("@2", Database.instance.arCountryData[_code].countryName));
        }
        CloseOccupationSelectWindow();

        RemoveOccCodeFromList();

        PlayAlarmSound1();



    }

    /// <summary>
    /// Loops for as long as the coroutine is kept running. Every 4 seconds, once the game is
    /// running, it opens the selection window for listOccupiedCountryByPlayer[0] if a code is
    /// queued and the window is not already shown. The activeSelf check stops the window from
    /// reopening over a pending choice. The outcome handlers call CloseOccupationSelectWindow, so
    /// the next queued code comes up on a later pass.
    /// </summary>
    IEnumerator AutoRuinedCountryQuene()
    {
        while (true)
        {
            yield return new WaitForSeconds(4f);
            // While gameIsRunning is false, for instance while the description window is open, the
            // loop waits here after the 4-second delay.
            yield return new WaitUntil(() => gameIsRunning);
            if (listOccupiedCountryByPlayer.Count > 0 && OBJ_OccupationSelectWindow.activeSelf == false)
                OpenOccupationSelectWindow(listOccupiedCountryByPlayer[0]);
        }
    }

    /// <summary>
    /// Caches the description window and its labels, and fills the six left-hand button labels with
    /// localized text. GameObject.Find only returns active objects, so this must run while the
    /// window is still active, which is why SetActive(false) comes last.
    /// </summary>
    void InitOccupationDescriptionWindow()
    {
        OBJ_OccupationDescriptionWindow = GameObject.Find("OccupationDescriptionWindow");
        GameObject.Find("OCCLeftButtonLabel0").GetComponent<UILabel>().text = LocalizationUI.GetItem("HowToOccupy");
        GameObject.Find("OCCLeftButtonLabel1").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationDirectMergence");
        GameObject.Find("OCCLeftButtonLabel2").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationGradualMergence");
        GameObject.Find("OCCLeftButtonLabel3").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationColonization");
        GameObject.Find("OCCLeftButtonLabel4").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationPuppetState");
        GameObject.Find("OCCLeftButtonLabel5").GetComponent<UILabel>().text = LocalizationUI.GetItem("OccupationRuinedCountry");

        L_OccupationDescriptionText = GameObject.Find("OCCRightText").GetComponent<UILabel>();

        // Labels are looked up as OCCLeftButtonLabel0, 1 and onward up to the array length. A
        // missing name makes Find return null and the GetComponent call throw.
        for (int i = 0; i < L_OccupationDescriptionButtonLabel.Length; i++)
        {
            L_OccupationDescriptionButtonLabel[i] = GameObject.Find("OCCLeftButtonLabel" + i).GetComponent<UILabel>();
            L_OccupationDescriptionButtonLabel[i].color = ColorBeigeFont;
        }

        OBJ_OccupationDescriptionWindow.SetActive(false);
    }
    /// <summary>
    /// Resets every button label to beige, highlights the pressed one in orange, then shows its
    /// description. buttonCode must be a valid index into L_OccupationDescriptionButtonLabel. Codes
    /// 0 to 5 map to the keys below, and each key must exist in dicOccupationDescription or the
    /// lookup throws. Any other valid index leaves the text unchanged.
    /// </summary>
    public void OccupationDescriptionButtonClicked(int buttonCode)
    {
        for (int i = 0; i < L_OccupationDescriptionButtonLabel.Length; i++)
        {
            L_OccupationDescriptionButtonLabel[i].color = ColorBeigeFont;
        }

        L_OccupationDescriptionButtonLabel[buttonCode].color = new Color32(255, 120, 000, 255);

        switch (buttonCode)
        {
            case 0:
                L_OccupationDescriptionText.text = LocalizationUI.dicOccupationDescription["HowToOccupy"];
                break;
            case 1:
                L_OccupationDescriptionText.text = LocalizationUI.dicOccupationDescription["DirectMergence"];
                break;
            case 2:
                L_OccupationDescriptionText.text = LocalizationUI.dicOccupationDescription["GradualMergence"];
                break;
            case 3:
                L_OccupationDescriptionText.text = LocalizationUI.dicOccupationDescription["Colonization"];
                break;
            case 4:
                L_OccupationDescriptionText.text = LocalizationUI.dicOccupationDescription["PuppetState"];
                break;
            case 5:
                L_OccupationDescriptionText.text = LocalizationUI.dicOccupationDescription["RuinedCountry"];
                break;
        }
    }

    /// <summary>
    /// Pauses the game by clearing gameIsRunning, which also holds AutoRuinedCountryQuene at its
    /// WaitUntil, and hides the main camera and basic UI behind the window.
    /// CloseOccupationDscriptionWindow reverses each of these steps.
    /// </summary>
    public void OpenOccupationDescriptionWindow()
    {
        gameIsRunning = false;
        MCamera.gameObject.SetActive(false);
        OBJ_BasicUI.SetActive(false);
        OBJ_OccupationDescriptionWindow.SetActive(true);
    }
    /// <summary>
    /// Sets gameIsRunning back to true whether or not the game was running before the window
    /// opened.
    /// </summary>
    public void CloseOccupationDscriptionWindow()
    {
        gameIsRunning = true;
        MCamera.gameObject.SetActive(true);
        OBJ_BasicUI.SetActive(true);
        OBJ_OccupationDescriptionWindow.SetActive(false);
    }
}
