namespace kairo.common.cfg {
	/// <summary>
	/// This game's build values (release build). TRIAL_VERSION stays true: the trial limit is kept.
	/// </summary>
	public static class Config {
		public const bool DEBUG = false;
		public const bool DEBUG_CMD = false;
		public const bool DEBUG_CMD_DEV = false;
		public const bool DEBUG_SLOW = false;
		public const bool PTW = false;
		public const bool PRINT = false;
		public const bool SHOW_DEBUG = false;
		public const bool SHOW_FPS = false;
		public const bool TRIAL_VERSION = true;

		public const int FORM_SUB = main.AppData.FORMID_SUB;
		public const int ALREADY = main.AppData.SAVEI_DEVELOP_ITEM;
		public const int LICENSE = main.AppData.SAVEI_FLAG;
		public const int MONTH = main.AppData.SAVEI_MONTH;
		public const int WEEK = main.AppData.SAVEI_WEEK;
		public const int ANIME_STAND = data.MotionSetData.MOTION_WALK_D;
		public const int ANIME_CALL2 = data.MotionSetData.MOTION_BUSTUP;
		public const int VIEWSIGHT = 1 << 22;	// hotel: its sightseeing comes from its neighbours

		/// <summary>The site; a setting that points at this machine.</summary>
		public static string URL_SITE = main.AppData.SITE_URL;
	}
}
