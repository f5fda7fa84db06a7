/*
 * Builds a display profile made of a name, an avatar id and a level. For the user these values are
 * read from App.Player. For anyone else a seeded System.Random produces them: generateName picks
 * one of several name patterns and draws words through randomFromArray and randomCapital. Every
 * random value comes from the single _rand instance, so a fixed seed gives the same profile for as
 * long as the order of draws stays unchanged.
 */
using UnityEngine;

public class PlayerProfile
{
    private string _name;

    private int _avatarId;
    private const int MAX_AVATAR_ID = 21;

    private int _level;

    private bool _isUser;

    /// <summary>
    /// This is the only random source for generated values, so the draw order in the constructor
    /// and in generateName decides which profile a seed produces.
    /// </summary>
    private System.Random _rand;

    /// <summary>
    /// A seed of -1 means one is picked at random, so only explicit seeds give repeatable profiles;
    /// the user branch creates _rand but never draws from it.
    /// </summary>
    public PlayerProfile(bool isUser = true, int seed = -1)
    {
        _isUser = isUser;

        if (seed == -1)
            seed = UnityEngine.Random.Range(0, int.MaxValue);

        _rand = new System.Random(seed);

        if (_isUser)
        {
            Player player = App.Player;

            _name = player.Properties.profile_name;
            _avatarId = player.Properties.profile_avatar_id;

            _level = player.level;
        }
        else
        {
            // The name is drawn first, then the avatar, then the level; reordering these lines
            // changes every profile for a given seed.
            _name = generateName();
            // The upper bound of Next is exclusive, so ids run from 0 to 21 inclusive.
            _avatarId = _rand.Next(0, 21 + 1);

            // The level falls between 15 and 50, because Next(0, 36) yields 0 to 35.
            _level = 15 + _rand.Next(0, 36);
        }
    }

    public string name
    {
        get { return _name; }
    }

    public int avatarId
    {
        get { return _avatarId; }
    }

    public int level
    {
        get { return _level; }
    }

    private string generateName()
    {
        string[] firstNames = new string[] {
                "jack", "john", "mary", "paul", "adam", "tommy", "mellisa", "megan", "alan", "mike", "jojo", "matt", "ryan", "steve", "jackie", "brittany", "kevin", "jenn", "derek",
                "bob", "a", "j", "r", "s", "t", "l", "n", "e"
            };

        string[] lastNames = new string[] {
                "smith", "riley", "rodriguez", "jones", "r", "n", "l", "t", "s", "p", "b", "2013", "2012", "13", "777", "69", "22", "33", "44", "00", "100",
                "girl", "gurl", "boy"
            };

        string[] names = new string[] {
                "", "", "", "_", "_", "-",
            };

        string[] randomNames = new string[] {
                "shark", "lazer", "killer", "bomb", "sexy", "4life", "princess", "queen", "win", "shooter", "star", "xxx", "mountain", "foreva", "attack",
                "world", "studded", "mean", "addict", "sk8", "skate", "money", "rad"
            };

        string[] fullNames = new string[] {
                "JennySuperstar",
                "Fred",
                "MitchellLake",
                "MeLikeSlotsYum!",
                "Angie",
                "xoxoxo",
                "basetaylor",
                "monkeygurl",
                "tinafey",
                "NumberONEMom",
                "kristieee",
                "MicheleT",
                "MarthaStewartFan",
                "AngelinaJo",
                "I_am_the_best",
                "Puppiesrule",
                "PartyPooper",
                "soul.248",
                "SlotsAddict",
                "drGonzo",
                "CorgiFan60",
                "prom_princess",
                "bibleReader2517",
                "sir-slot-a-lot",
                "all_I_do_is_Nguyen",
                "winALLday",
                "cindycindycindy",
                "theREALjohn",
                "happyGOlucky",
                "darthmuth",
                "ninjaofdeath84",
                "cyberakuma13",
                "unclear",
                "trickytricky",
                "LilBlazer",
                "highrolla",
                "bigball",
                "shotcolla",
                "ZlotZlayer",
                "Apt_Player",
                "No1RawMan",
                "Keyawani",
                "ali3029",
                "IGotYoMoney",
                "H20drinker",
                "scadder",
                "7Kelly7Velly7",
                "MrTornadoKato",
                "ThatOneGuy",
                "Gameaholic",
                "Big_Money",
                "AnimeAddict",
                "NewVegasPlayer",
                "PokerGod",
                "PLayer-Hater",
                "ErmaGerd",
                "BaconPancakes",
                "MuffinTopper",
                "crusader8463",
                "YoloSwaggins",
                "droppin_dimes",
                "pass_the_wine",
                "JackNCoke",
                "woooogurrl",
                "JesusIsMyCopilot",
                "knowthyelf",
                "Sometimesicanfly",
                "FSharpMajor",
                "SpacemanSpiffff",
                "hockeyIsLife",
                "Phantomwolf97",
                "bunny_hop",
                "notgoodwithcomputer",
                "rainydayz",
                "WelcomeStranger",
                "VillageIdiot2",
                "MessyGurrrl",
                "Debbie129",
                "Jackbeanstalk",
                "1crazycougar",
                "downnout",
                "soccermomof3",
                "happyhappyhappy",
                "planet13",
                "johnny69",
                "Haxor316",
                "PylonFarmer",
                "CrackenUnleashed",
                "FishermanJoe",
                "ShootemUpMosely",
                "DooDooBrown",
                "JetX2O",
                "SWOOP101",
                "DeerBeans",
                "Goal_Line_"
            };

        // Both 0 and 1 select a ready-made full name, so that pattern comes up two times in five,
        // while 2, 3 and 4 each build a name from word lists one time in five.
        int nameType = _rand.Next(0, 5);

        if (nameType == 0 || nameType == 1)
        {
            return randomFromArray(fullNames);
        }
        else if (nameType == 2)
        {
            // First name, separator and last name, with each name part capitalized on a coin flip,
            // e.g. "Mary" + "_" + "smith" gives "Mary_smith".
            string firstName = randomCapital(randomFromArray(firstNames));
            string name = randomFromArray(names);
            string lastName = randomCapital(randomFromArray(lastNames));

            return firstName + name + lastName;
        }
        else if (nameType == 3)
        {
            string theName = randomCapital(randomFromArray(randomNames));
            string name = randomFromArray(names);

            // firstNames and lastNames are merged into one list, so the trailing word is drawn
            // uniformly from both lists combined.
            string[] array3 = new string[firstNames.Length + lastNames.Length];
            firstNames.CopyTo(array3, 0);
            lastNames.CopyTo(array3, firstNames.Length);

            string midName = randomCapital(randomFromArray(array3));

            return theName + name + midName;
        }
        else if (nameType == 4)
        {
            string firstName = randomCapital(randomFromArray(randomNames));
            string name = randomFromArray(names);

            string theName = randomCapital(randomFromArray(randomNames));
            // Redraws until the second word differs from the first; the check runs after random
            // capitalization, so "Shark" and "shark" count as different and can both appear.
            while (firstName == theName)
            {
                theName = randomCapital(randomFromArray(randomNames));
            }

            return firstName + name + theName;
        }
        else
        {
            return "rollcall";
        }
    }

    /// <summary>
    /// Picks a uniform index from 0 to Length - 1; the array must be non-empty.
    /// </summary>
    private string randomFromArray(string[] array)
    {
        return array[_rand.Next(0, array.Length)];
    }

    /// <summary>
    /// Capitalizes the first character on a fair coin flip and keeps the rest, so "megan" becomes
    /// "Megan" half the time; the string must be non-empty, as every word list entry passed here
    /// is.
    /// </summary>
    private string randomCapital(string str)
    {
        if (_rand.Next(0, 2) == 0)
        {
            return System.Char.ToUpper(str[0]) + str.Substring(1);
        }
        return str;
    }

}
