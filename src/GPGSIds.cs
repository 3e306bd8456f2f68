    /// <summary>
    /// Holds the identifier strings for ten achievements and one leaderboard as constants.
    /// TestGPGMenu reads leaderboard_top_spinners as the leaderboard ID for its score reports.
    /// Being const, each value is compiled into the code that uses it, so changing one means
    /// rebuilding that code too.
    /// </summary>
    public static class GPGSIds {
        public const string achievement_be_cool_ = "ACHIEVEMENT_ID_BE_COOL";
        public const string achievement_go_ultra = "ACHIEVEMENT_ID_GO_ULTRA";
        public const string achievement_untouchable_ = "ACHIEVEMENT_ID_UNTOUCHABLE";
        public const string leaderboard_top_spinners = "LEADERBOARD_ID_TOP_SPINNERS";
        public const string achievement_time_killer = "ACHIEVEMENT_ID_TIME_KILLER";
        public const string achievement_game_master = "ACHIEVEMENT_ID_GAME_MASTER";
        public const string achievement_crazy_spinner = "ACHIEVEMENT_ID_CRAZY_SPINNER";
        public const string achievement_magic_spin = "ACHIEVEMENT_ID_MAGIC_SPIN";
        public const string achievement_ace_of_adventure = "ACHIEVEMENT_ID_ACE_OF_ADVENTURE";
        public const string achievement_catch_the_fever = "ACHIEVEMENT_ID_CATCH_THE_FEVER";
        public const string achievement_awesome_spinner = "ACHIEVEMENT_ID_AWESOME_SPINNER";
    }
