/*
 * Holds localized strings as static arrays and returns the one for the current language through
 * four lookup methods. Plain labels are two-element arrays indexed by LanguageID. Hints pack the
 * two languages with '/' and several hints with '|'. Dialog lines also pack speaker, position and
 * a numeric code with '>' before the '/' split. GetMessage, GetLevelName, GetHelp and GetDialog
 * each map a string key, or town and level numbers, onto one of these arrays, so LanguageID must
 * be set before any call.
 */
using UnityEngine;

public static class Language
{
    /// <summary>
    /// Selects a text in each entry: 0 gives the first (English) text and 1 the second (French).
    /// Entries here are built for those two values, and any other value makes the indexing in the
    /// lookup methods throw IndexOutOfRangeException.
    /// </summary>
    public static int LanguageID = 0;

    /// <summary>
    /// Menu labels read by GetLevelName; each array holds the English text at index 0 and the
    /// French text at index 1, matching LanguageID.
    /// </summary>
    private static string[] text_SelectTown = new string[] { "Select a town", "Choisi une ville" };
    private static string[] text_Play = new string[] { "Play", "Jouer" };
    /// <summary>
    /// Both slots hold the same word, so switching LanguageID leaves this label unchanged.
    /// </summary>
    private static string[] text_Options = new string[] { "Options", "Options" };
    private static string[] text_Quit = new string[] { "Quit", "Quitter" };
    private static string[] text_Language = new string[] { "Language", "Langue" };
    private static string[] text_Grid = new string[] { "Draw Color", "Couleur Tracé" };
    private static string[] text_Skin = new string[] { "Skin", "Peau" };
    private static string[] text_Hair = new string[] { "Hair", "Cheveux" };
    private static string[] text_Shirt = new string[] { "Shirt", "Chandail" };
    private static string[] text_Pants = new string[] { "Pants", "Short" };
    private static string[] text_Hat = new string[] { "Hat", "Chapeau" };
    private static string[] text_Glasses = new string[] { "Glass", "Lunette" };
    private static string[] text_YoureHere = new string[] { "You are here", "Vous êtes ici" };
    private static string[] text_TopTips = new string[] { "Top Tips", "Meilleur Tips" };
    private static string[] text_Delivery = new string[] { "Deliveries", "Livraison" };
    private static string[] text_Confirm = new string[] { "Confirm", "Confirmer" };
    private static string[] text_Back = new string[] { "Back", "Retour" };
    private static string[] text_CookPizza = new string[] { "Cook a pizza", "Cuisiner une pizza" };

    /// <summary>
    /// Unlock prompts returned by GetMessage under keys equal to their own field names, such as
    /// "TextBoxCollectHat".
    /// </summary>
    private static string[] TextBoxCollectSkin = new string[] { "Finish this level to unlock this skin color", "Finit le niveau pour débloquer cette couleur de peau" };
    private static string[] TextBoxCollectHair = new string[] { "Finish this level to unlock this hair coor", "Finit le niveau pour débloquer cette couleur de cheveux" };
    private static string[] TextBoxCollectShirt = new string[] { "Finish this level to unlock this shirt color", "Finit le niveau pour débloquer cette couleur de Chandail" };
    private static string[] TextBoxCollectPant = new string[] { "Finish this level to unlock this pants color", "Finit le niveau pour débloquer cette couleur de pantalong" };
    private static string[] TextBoxCollectHat = new string[] { "Finish this level to unlock this hat", "Finit le niveau pour débloquer ce chapeau" };
    private static string[] TextBoxCollectGlass = new string[] { "Finish this level to unlock this pair of glasses", "Finit le niveau pour débloquer cette paire de lunette" };
	/// <summary>
	/// Also served by GetMessage, under the key "RivalAppear".
	/// </summary>
	private static string[] RivalAppear = new string[] { "Your rival is in town!", "Ton rival est sur les lieux"};
    /// <summary>
    /// Tutorial pop-up texts; GetMessage reaches them through the shorter keys "ActionGrid",
    /// "Honk", "Teleporter" and "Camera", without the Help_ prefix.
    /// </summary>
    private static string[] Help_ActionGrid = new string[] { "Those grid are called Action Grid, they let you interact with something", "Ce genre de grille est une Grille d'Action, ils permettres d'intéragir avec l'environement" };
    private static string[] Help_Honk = new string[] { "Be careful! You are loosing mood", "Fait attention! Tu perds de l'humeur" };
    private static string[] Help_Teleporter = new string[] { "Reusing the teleporter will teleport you back to it position", "Réutiliser le teleporteur va te retéléporter à sa position" };
    private static string[] Help_Camera = new string[] { "The Camera mode allow you to look around and plan your step. ", "Le mode caméra te permet de voir les alentours et de planifier tes pas." };

    /// <summary>
    /// Level titles read by GetLevelName under keys of the form TownN_LevelM, the same keys
    /// GetDialog uses to pick a level's dialog.
    /// </summary>
    private static string[] Town1_Level1 = new string[] { "Cold Pizza", "Pizza froide" };
    private static string[] Town1_Level2 = new string[] { "It's raining Planes!", "Il pleut des avions!" };
    private static string[] Town1_Level3 = new string[] { "International Trash Day", "Jour des Vidanges" };
    private static string[] Town1_Level4 = new string[] { "U.F.O.", "O.V.N.I." };

    private static string[] Town2_Level1 = new string[] { "New town?", "Nouvelle ville?" };
    private static string[] Town2_Level2 = new string[] { "Oversized Fire", "Feu surdimentioné" };
    private static string[] Town2_Level3 = new string[] { "Attack of the spores!", "L'attaque des spores!" };
    private static string[] Town2_Level4 = new string[] { "International Zombie Day?", "Journée des Zombies?" };

    private static string[] Town3_Level1 = new string[] { "Level 1", "Niveau 1" };
    private static string[] Town3_Level2 = new string[] { "Fracture in Time-Space", "Fracture dans l'Espace-Temps" };
    private static string[] Town3_Level3 = new string[] { "Australia!", "Australie!" };
    private static string[] Town3_Level4 = new string[] { "Boss's new drone", "Le nouveau drone de Boss" };

    private static string[] Town4_Level1 = new string[] { "Another level 1", "Un autre Niveau 1" };
    private static string[] Town4_Level2 = new string[] { "Medieval Moonwalk", "Monnwalk Médieval" };
    private static string[] Town4_Level3 = new string[] { "THE PIZZANADO", "LA PIZZANADE" };
    private static string[] Town4_Level4 = new string[] { "ICED EARTH", "TERRE GLACIALE" };

    #region HINT

    /// <summary>
    /// One entry per level of town 1, indexed by level minus one in GetHelp. Inside an entry, '|'
    /// separates hints returned together and '/' separates English from French within each hint.
    /// This first entry therefore yields two hints.
    /// </summary>
    private static string[] Town1_Help = new string[]
    {
    "Having a good mood will get you more tips at the end of each delivery/Avoir une bonne humeur resulte à un meilleur tips pour chaque livraison |Cars can honk you, resulting in a decrease of mood./Les autos peuvent vous klaxonner, ce qui baisse votre humeur.",
    "Do you really need help?/Avez-vous vraiment besoin d'aide?",
    "Walking in the bad odor will affect your mood/Marcher dans les mauvaises odeurs affectera ton humeur",
    "Getting sucked into a UFO will affect your mood and waste time/Se faire aspirer par les OVNIs affectera ton humeur et perdera du temps"
    };

    /// <summary>
    /// Same layout as Town1_Help: four entries, one per level, each holding a single hint with one
    /// '/'.
    /// </summary>
    private static string[] Town2_Help = new string[]
    {
    "You don't need any hint./Tu n'a pas besoin d'aide.",
    "Don't touche the fire with your face/Ne touche pas le feu avec ta face.",
    "YOU SHOULD PUT A BLOB ON YOUR HEAD./TU DEVRAIS METTRE UN BLOB SUR TA TÊTE AUSSI.",
    "Don't worry, those zombies have soft paws, they don't hurt./Ne t'en fait pas, les zombies ont des pattes douces, ils ne font pas mal!"
    };

    private static string[] Town3_Help = new string[]
    {
    "Don't use a car around here./N'utilise pas d'auto dans les alentours.",
    "E=MC^2/E=MC^2",
    "Welcome to Australia! BEWARE EVERYTHING/Bienvenue en Australie! ATTENTION À TOUT!",
    "Don't get spotted by the drone!/Ne te fais pas voir par le drône!"
    };

    /// <summary>
    /// The third entry holds two hints joined by '|', so GetHelp(4, 3) returns a two-element array.
    /// </summary>
    private static string[] Town4_Help = new string[]
    {
    "What a beautiful day./Quelle belle journée.",
    "Ok, don't ask questions, just deliver the pizza.../Ne pose pas de question, délivre juste la pizza...",
    "Thoses Pizzanados can suck you in, becareful!/Ces pizzanades peuvent t'aspirer, soi prudent! |Oh, and they also follow you!/Oh, ils te suivent!",
    "Brrr.../Brrr...."
    };

    #endregion

    #region DIALOG

    // exemple
    // nom du perso qui parle>Position en X (in layout, out of layout)>Position de l'addhero (0 neutre, 1 joie, 2 surprise, 3, prendre son temps)>le texte|le texte|le texte>texte en anglais /texte en francais|-ligne suivante-

    #region Town1

    private static string[] T1_L1_Dialog =
    {
        "Hero>in>2>Oh, hello Boss. /Oh, salut Boss.",
        "Boss>in>0>Hey hey, [name]! You see this pizza?...It's still not delivered. /Hé hé, [name], tu vois cette pizza? Elle n'est pas encore délivrée",
        "Hero>in>3>Uhhh yeah, I'm still here... /Uhhh ouais, je suis encore ici...",
        "Boss>in>1>But there's a reason why you're still there... /Salut ahah delivr la pizz le gros",
        "Hero>in>1>Why????/Salut, que faire????",
        "Boss>in>2>You see....There's someone trying to deliver the pizza before us./Salut ahah delivr la pizz le gros svp",
        "Hero>in>0>Is this serious? This is ridiculous.../ok",
        "Boss>in>3>No...Our phones is being hacked! This bad dude is trying to steal our client!/Salut ahah delivr la pizz le gros svp",
        "Dude>in>1>It's me, the bad dude/ok",
        "Boss>in>3>But don't worry, he can't walk much before taking a break!/Salut ahah delivr la pizz le gros svp"
    };

    /// <summary>
    /// Each level's dialog is an array of lines in the format described above. GetDialog reads one
    /// line per call by index and reports the array length as the line count. The [name] token is
    /// not replaced anywhere in this class.
    /// </summary>
    private static string[] T1_L2_Dialog =
    {
        "Hero>in>2>Oh, hello Boss./Salut, que faire????",
        "Boss>in>0>No time for hellos, [name], things are strange outside. /Salut Fredorino t nice lol",
        "Hero>in>3>I haven't seen anything wrong? /ess cool",
        "Boss>in>1>It's raining planes...The city is covered in plane crash. Some people are in need of pizzas./Salut ahah delivr la pizz le gros",
        "Hero>in>1> It's not dangerous? I mean... if its raining plane.../Salut, que faire????",
        "Boss>in>2>I don't pay you to wine, just go [name]. /Salut ahah delivr la pizz le gros svp",
        "Hero>out>0>.../ok",
        "Dude>in>1>I will steal your client! Muahah/ok"
    };

    private static string[] T1_L3_Dialog =
    {
        "Boss>in>0>[name]! It's my favorite day of the year! International Trash Day! /Salut Fredorino t nice lol",
        "Hero>in>3>That explains the smell... /ess cool",
        "Boss>in>1>You know [name], it reminds me of my sweet childhood./Salut ahah delivr la pizz le gros",
        "Hero>in>1> Cool, boss. Can I go now?/Salut, que faire????",
        "Boss>in>2>Be careful, this smell can alter your mood...for the worst /Salut ahah delivr la pizz le gros svp",
        "Hero>out>0>...I hope I can find some gas mask then./ok",
        "Dude>in>1>It's me! The bad dude! Having more and more stamina!/ok"
    };

    private static string[] T1_L4_Dialog =
    {
        "Boss>in>0>[name]! Don't watch the news please. /Salut Fredorino t nice lol",
        "Hero>in>3>You talk about those UFOs? /ess cool",
        "Boss>in>1>UFO stands for... Unlimited Fresh Onions! We serve a new onion pizza!/Salut ahah delivr la pizz le gros",
        "Hero>in>2> But there's is still UFOs outside.. I saw them!/Salut, que faire????",
        "Boss>in>2>No no no, everyone is ordering our new UFO pizza! /Salut ahah delivr la pizz le gros svp"
    };

    #endregion Town1

    #region Town2

    private static string[] T2_L1_Dialog =
    {
        "Boss>in>0>[name], you are doing an O.K. job. /[name], tu fais une job O.K.",
        "Hero>in>3>What do you mean? /Que veux-tu dire?",
        "Boss>in>1>You know how to deliver a pizza./Tu sais livrer une pizza.",
        "Hero>in>2>Ok..../Ok....",
        "Dude>in>2>But I'm better! Muaha/Mais, je suis meilleur!"
    };

    private static string[] T2_L2_Dialog =
    {
        "Boss>in>0>[name]! There's an oversized fire outside.../[name], il y a un feu surdimensionné...",
        "Hero>in>3>What do you mean? /Que veux-tu dire?",
        "Boss>in>1>Don't worry...they brought oversized firetrucks!/Ne t'en fait pas, ils ont placer des camion de pompier surdimensionné!.",
        "Hero>in>2>Ok....?/Ok...?."
    };

    private static string[] T2_L3_Dialog =
    {
        "Boss>in>0>[name]. There's a new trend./[name]. Il y a une nouvelle mode.",
        "Hero>in>3>What do you mean? /Que veux-tu dire?",
        "Boss>in>1>Wear. Green. Hat./Porte. Chapeau. Vert.",
        "Hero>in>2>Ok....?/Ok...?."
    };

    private static string[] T2_L4_Dialog =
    {
        "Boss>in>0>[name]! /[name]!",
        "Hero>in>3>Yes Boss?/Oui Boss?",
        "Boss>in>1>You've been a good employee.../Tu à été un bon employé...",
        "Hero>in>2>Ok....?/Ok...?.",
        "Boss>in>2>This might be ... the end... Good bye.../C'est peut-être ... la fin ... Au revoir..."
    };

    #endregion Town2

    #region Town3

    private static string[] T3_L1_Dialog =
    {
        "Boss>in>0>[name], don't be surprised... /[name], ne sois pas surpris...",
        "Hero>in>3>What do you mean? /Que veux-tu dire?",
        "Boss>in>1>This is a green town, no cars are allowed!/Cette ville est verte, aucune voiture ne peut rentrer!",
        "Hero>in>2>?!?!?!/?!?!?!",
        "Dude>in>2>It's not like we were using cars anyway.../C'est pas comme si on utilisait des voitures...!"
    };

    private static string[] T3_L2_Dialog =
    {
        "Boss>in>0>[name]! If only there was a genius.../[name], si seulement il y avait un génie...",
        "Hero>in>3>What do you mean? /Que veux-tu dire?",
        "Boss>in>1>...Just look by your self! Its relativity!/Regarde par toi même! C'est la relativité!",
        "Hero>in>2>Ok....?/Ok...?."
    };

    private static string[] T3_L3_Dialog =
    {
        "Boss>in>0>[name]! The world flipped all over!/[name]! Le monde à tourné sur lui même!",
        "Hero>in>3>What do you mean? /Que veux-tu dire?",
        "Boss>in>1>WE ARE IN AUSTRALIA!/NOUS SOMMES EN AUSTRALIE!",
        "Hero>in>2>Oh, free trip!/Oh, voyage gratuit!"
    };

    private static string[] T3_L4_Dialog =
    {
        "Boss>in>0>[name]...I made a drone to spy on you.../[name]... j'ai fait un drône pour t'espionner...",
        "Hero>in>3>&@&@%#%?!/&@&@%#%?!",
        "Boss>in>1>And...I've lost the control over them...Be careful./Et...j'ai perdu leur contrôle...Sois prudent.",
        "Hero>in>2>AND I ONLY WIN AROUND 1$ OF TIPS?/ET JE GAGNE SEULEMENT ENVIRON 1$ DE POURBOIRE?"
    };

    #endregion Town3

    #region Town4

    private static string[] T4_L1_Dialog =
    {
        "Boss>in>0>[name], this town is built around a castle./[name], cette ville est construire autour d'un château.",
        "Hero>in>3>Can't wait until the weekend... /J'en peu plus d'attendre la fin de semaine...?",
        "Boss>in>1>What?/Quoi?"
    };

    private static string[] T4_L2_Dialog =
    {
        "Boss>in>0>[name]! Its the medieval moonwalking fair!../[name], c'est la foire médieval du moonwalk!",
        "Hero>in>3>What do you mean? /Que veux-tu dire?",
        "Boss>in>1>Just...act normal around there.../Agis...normalement...",
        "Hero>in>2>Ok....?/Ok...?."
    };

    /// <summary>
    /// Six lines, so valid DialogID values for this level run from 0 to 5.
    /// </summary>
    private static string[] T4_L3_Dialog =
    {
        "Boss>in>0>[name]! THERE'S A PIZZANADO.../[name], IL Y A UNE PIZZANADE",
        "Hero>in>3>What do you mean? /Que veux-tu dire?",
        "Boss>in>1>A tornado made out of pizza...!!!/Une tornade...faite de pizza...!!!",
        "Hero>in>2>In what world are we living?!/Dans quel monde vivons nous?",
        "Boss>in>3>Such thing can't be known.../Nul ne sait...",
        "Hero>in>0>Imagine if we live in...a computer simulation?!/Imagine si nous vivons dans une..simualtion d'ordinateur!?"
    };

    private static string[] T4_L4_Dialog =
    {
        "Boss>in>0>[name]! BRrrrrRR.../[name], BRrrrrRR..",
        "Hero>in>3>What do you mean? /Que veux-tu dire?",
        "Boss>in>1>I'm cold!/J'ai froid!.",
        "Hero>in>2>Ok....? Put a coat?/Ok...? Met un manteau?"
    };

    #endregion Town4

    #endregion DIALOG

    #region METHODS
    /// <summary>
    /// Returns a pop-up text for a key in the current language. Keys are matched exactly and
    /// case-sensitively, and an unknown key falls through every case and yields the empty string
    /// set at the start.
    /// </summary>
    public static string GetMessage(string path)
    {
        // Logs every requested key, unknown ones included, so an empty result can be traced to its
        // key in the console.
        Debug.Log("path " + path);
        string str = string.Empty;

        // Exact string comparison on path; the region grouping the collect prompts has no effect
        // on matching.
        switch (path)
        {
            #region Collect_message
            case "TextBoxCollectSkin":
                str = TextBoxCollectSkin[LanguageID];
                break;
            case "TextBoxCollectHair":
                str = TextBoxCollectHair[LanguageID];
                break;
            case "TextBoxCollectShirt":
                str = TextBoxCollectShirt[LanguageID];
                break;
            case "TextBoxCollectPant":
                str = TextBoxCollectPant[LanguageID];
                break;
            case "TextBoxCollectHat":
                str = TextBoxCollectHat[LanguageID];
                break;
            case "TextBoxCollectGlass":
                str = TextBoxCollectGlass[LanguageID];
                break;
			case "RivalAppear":
				str = RivalAppear [LanguageID];
				break;
            #endregion
            case "ActionGrid":
                str = Help_ActionGrid[LanguageID];
                break;
            case "Honk":
                str = Help_Honk[LanguageID];
                break;
            case "Camera":
                str = Help_Camera[LanguageID];
                break;
            case "Teleporter":
                str = Help_Teleporter[LanguageID];
                break;
        }

        return str;
    }

    /// <summary>
    /// Returns the hint lines for a level in the current language. TownID 1 to 4 picks a table and
    /// LevelID picks its entry. Any other TownID leaves the empty array, while a LevelID outside 1
    /// to 4 for a known town throws IndexOutOfRangeException.
    /// </summary>
    public static string[] GetHelp(int TownID, int LevelID)
    {
        // Default for an unknown town; the loop below then runs zero times and an empty array is
        // returned.
        string[] tx = new string[0];

        switch(TownID)
        {
            case 1:
                // LevelID is 1-based, hence the minus one. Splitting on '|' yields one segment per
                // hint, each still holding both languages.
                tx = Town1_Help[LevelID-1].Split('|');
                break;
            case 2:
                tx = Town2_Help[LevelID-1].Split('|');
                break;
            case 3:
                tx = Town3_Help[LevelID-1].Split('|');
                break;
            case 4:
                tx = Town4_Help[LevelID-1].Split('|');
                break;
        }

        // Replaces each segment in place with its text for LanguageID. For example, LanguageID 1
        // with GetHelp(3, 2) turns "E=MC^2/E=MC^2" into the single hint "E=MC^2". A segment with
        // no '/' would throw when LanguageID is 1.
        for (int i = 0; i < tx.Length; i++)
        {
            string[] temp = tx[i].Split('/');
            // Text is not trimmed, so a space before '|' or '/' stays in the result, as in the
            // French half of town 1's first hint.
            tx[i] = temp[LanguageID];
        }

        
        return tx;
    }

    /// <summary>
    /// Returns a menu label or level title for a key in the current language. LangString.Activate
    /// passes in the key it resolved from its ID or object name. Unknown keys return the empty
    /// string.
    /// </summary>
    public static string GetLevelName(string path)
    {
        string str = string.Empty;

        switch (path)
        {
            case "SelectTown":
                str = text_SelectTown [LanguageID];
                break;
            case "Play":
                str = text_Play [LanguageID];
                break;
            case "Options":
                str = text_Options [LanguageID];
                break;
            case "Quit":
                str = text_Quit [LanguageID];
                break;
            case "Language":
                str = text_Language [LanguageID];
                break;
            case "Grid":
                str = text_Grid[LanguageID];
                break;
            case "Skin":
                str = text_Skin [LanguageID];
                break;
            case "Hair":
                str = text_Hair [LanguageID];
                break;
            case "Shirt":
                str = text_Shirt [LanguageID];
                break;
            // The key "Pant" reads text_Pants; callers must pass the key as written in the case,
            // not the field name.
            case "Pant":
                str = text_Pants [LanguageID];
                break;
            case "Hat":
                str = text_Hat [LanguageID];
                break;
            case "Glass":
                str = text_Glasses [LanguageID];
                break;
            case "YoureHere":
                str = text_YoureHere [LanguageID];
                break;
            case "TopTips":
                str = text_TopTips [LanguageID];
                break;
            case "Deliveries":
                str = text_Delivery [LanguageID];
                break;
            case "Confirm":
                str = text_Confirm [LanguageID];
                break;
            case "Back":
                str = text_Back [LanguageID];
                break;
            // This key contains a space, unlike the other keys here, so callers must pass "Cook
            // Pizza" exactly.
            case "Cook Pizza":
                str = text_CookPizza [LanguageID];
                break;
            case "Town1_Level1":
                str = Town1_Level1 [LanguageID];
                break;
            case "Town1_Level2":
                str = Town1_Level2 [LanguageID];
                break;
            case "Town1_Level3":
                str = Town1_Level3 [LanguageID];
                break;
            case "Town1_Level4":
                str = Town1_Level4 [LanguageID];
                break;
            case "Town2_Level1":
                str = Town2_Level1 [LanguageID];
                break;
            case "Town2_Level2":
                str = Town2_Level2 [LanguageID];
                break;
            case "Town2_Level3":
                str = Town2_Level3 [LanguageID];
                break;
            case "Town2_Level4":
                str = Town2_Level4 [LanguageID];
                break;
            case "Town3_Level1":
                str = Town3_Level1 [LanguageID];
                break;
            case "Town3_Level2":
                str = Town3_Level2 [LanguageID];
                break;
            case "Town3_Level3":
                str = Town3_Level3 [LanguageID];
                break;
            case "Town3_Level4":
                str = Town3_Level4 [LanguageID];
                break;
            case "Town4_Level1":
                str = Town4_Level1 [LanguageID];
                break;
            case "Town4_Level2":
                str = Town4_Level2 [LanguageID];
                break;
            case "Town4_Level3":
                str = Town4_Level3 [LanguageID];
                break;
            case "Town4_Level4":
                str = Town4_Level4 [LanguageID];
                break;
        }
        return str;
    }

    /// <summary>
    /// Parses one dialog line of a level. path picks the level's array by its TownN_LevelM key, and
    /// DialogID is the 0-based line index. The result also carries the level's total line count, so
    /// a caller can step DialogID from 0 up to that count.
    /// </summary>
    public static string[] GetDialog(string path, int DialogID)
    {
        // A new array is built on each call, so results from earlier calls are not overwritten.
        string[] d = new string[5]; // 0 persos, 1 position, 2 addhero, 3 text, 4 count

        // Stays empty for an unknown path, so the indexing below throws IndexOutOfRangeException
        // instead of returning blanks.
        string[] Dialog = new string[0];

        #region LeftPanel

        // Keys match GetLevelName's level keys, so a LangString key "Town#_Level1" with towncpt 0
        // resolves to the same "Town1_Level1" used here.
        switch (path)
        {
            case "Town1_Level1":
                Dialog = T1_L1_Dialog;
                break;
            case "Town1_Level2":
                Dialog = T1_L2_Dialog;
                break;
            case "Town1_Level3":
                Dialog = T1_L3_Dialog;
                break;
            case "Town1_Level4":
                Dialog = T1_L4_Dialog;
                break;
            case "Town2_Level1":
                Dialog = T2_L1_Dialog;
                break;
            case "Town2_Level2":
                Dialog = T2_L2_Dialog;
                break;
            case "Town2_Level3":
                Dialog = T2_L3_Dialog;
                break;
            case "Town2_Level4":
                Dialog = T2_L4_Dialog;
                break;
            case "Town3_Level1":
                Dialog = T3_L1_Dialog;
                break;
            case "Town3_Level2":
                Dialog = T3_L2_Dialog;
                break;
            case "Town3_Level3":
                Dialog = T3_L3_Dialog;
                break;
            case "Town3_Level4":
                Dialog = T3_L4_Dialog;
                break;
            case "Town4_Level1":
                Dialog = T4_L1_Dialog;
                break;
            case "Town4_Level2":
                Dialog = T4_L2_Dialog;
                break;
            case "Town4_Level3":
                Dialog = T4_L3_Dialog;
                break;
            case "Town4_Level4":
                Dialog = T4_L4_Dialog;
                break;
        }

        // split pour avoir les champs de la ligne
        string[] fields = Dialog[DialogID].Split('>');

        // Fields stay as strings: d[1] holds "in" or "out" and d[2] a digit such as "2", both left
        // for the caller to interpret.
        d[0] = fields[0]; // persos
        d[1] = fields[1]; // position in
        d[2] = fields[2]; // addhero

        string[] texts = fields[3].Split('/');
        d[3] = texts[LanguageID]; // text
        // Counts the whole level's lines, not just the current one; for Town4_Level1 this is "3".
        d[4] = Dialog.Length.ToString(); // count

        return d;

        #endregion LeftPanel
    }

    #endregion METHODS

}
