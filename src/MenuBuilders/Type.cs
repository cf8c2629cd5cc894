/*
 * Registers every menu as a static Data entry that pairs a name string, a type from the Menus
 * namespace and a second string formed by prefixing the name with "Menu_". List gathers the same
 * 24 entries into one collection that can be iterated, in an order that differs from the
 * declaration order. List holds references to the Data objects that exist when the class
 * initializes, so assigning a new Data to one of these fields later does not change List.
 */
using System.Collections.Generic ;

namespace MenuBuilders
{
	public static class Type
	{
		/// <summary>
		/// Each entry follows the same pattern: the first string equals the field name, the type is
		/// the Menus class of that name, and the last string is that name with "Menu_" in front.
		/// </summary>
		public static Data Loading 			= new Data ("Loading", typeof(Menus.Loading)	, "Menu_Loading") ;
		public static Data Home 			= new Data ("Home", typeof(Menus.Home) 			, "Menu_Home") ;
		public static Data Game 			= new Data ("Game", typeof(Menus.Game) 			, "Menu_Game") ;
		public static Data Death 			= new Data ("Death", typeof(Menus.Death) 		, "Menu_Death") ;
		public static Data PowerUp 			= new Data ("PowerUp", typeof(Menus.PowerUp)	, "Menu_PowerUp") ;
		public static Data FreeGift 		= new Data ("FreeGift", typeof(Menus.FreeGift)	, "Menu_FreeGift") ;
		public static Data OpenGift			= new Data ("OpenGift", typeof(Menus.OpenGift)	, "Menu_OpenGift") ;
		public static Data OpenEgg 			= new Data ("OpenEgg", typeof(Menus.OpenEgg)	, "Menu_OpenEgg") ;
		public static Data GraphicsDetection= new Data ("GraphicsDetection", typeof(Menus.GraphicsDetection)	, "Menu_GraphicsDetection") ;
		public static Data Top 				= new Data ("Top", typeof(Menus.Top) 			, "Menu_Top") ;
		public static Data Settings 		= new Data ("Settings", typeof(Menus.Settings) 	, "Menu_Settings") ;
		public static Data ScoreCore		= new Data ("ScoreCore", typeof(Menus.ScoreCore) 	, "Menu_ScoreCore") ;
		public static Data ScoreGame		= new Data ("ScoreGame", typeof(Menus.ScoreGame) 	, "Menu_ScoreGame") ;
		public static Data NewLevel 		= new Data ("NewLevel", typeof(Menus.NewLevel)	, "Menu_NewLevel") ;
		public static Data PowerHelp 		= new Data ("PowerHelp", typeof(Menus.PowerHelp)	, "Menu_PowerHelp") ;
		public static Data Switch 			= new Data ("Switch", typeof(Menus.Switch)		, "Menu_Switch") ;
		public static Data Picture 			= new Data ("Picture", typeof(Menus.Picture)	, "Menu_Picture") ;
		public static Data ByeBye 			= new Data ("ByeBye", typeof(Menus.ByeBye) 		, "Menu_ByeBye") ;

		public static Data Credits 			= new Data ("Credits", typeof(Menus.Credits) 	, "Menu_Credits") ;
		public static Data TutorialGame		= new Data ("TutorialGame", typeof(Menus.TutorialGame) 	, "Menu_TutorialGame") ;
		public static Data PauseCounter 	= new Data ("PauseCounter", typeof(Menus.PauseCounter)	, "Menu_PauseCounter") ;

		public static Data FacebookConnect 	= new Data ("FacebookConnect", typeof(Menus.FacebookConnect) 	, "Menu_FacebookConnect") ;
		public static Data CloudConnect 	= new Data ("CloudConnect", typeof(Menus.CloudConnect) 	, "Menu_CloudConnect") ;
		public static Data UniverseInfo 	= new Data ("UniverseInfo", typeof(Menus.UniverseInfo) 	, "Menu_UniverseInfo") ;

		/// <summary>
		/// Static field initializers run in textual order, so List must stay below every entry; an
		/// entry declared after it would be null here. Each of the 24 fields appears exactly once.
		/// </summary>
		public static List<Data> List = new List<Data>{ Loading, Home, Game, Death, ScoreCore, ScoreGame, ByeBye, Switch, Settings, Top, FacebookConnect, Credits, TutorialGame, OpenEgg, Picture, PauseCounter, FreeGift, GraphicsDetection, PowerUp, NewLevel, PowerHelp, CloudConnect, UniverseInfo, OpenGift } ;
	}
}
