/// <summary>
/// Named string keys numbered from zero in declaration order, so inserting or reordering members
/// shifts every later value, including MEMORY.
/// </summary>
public enum StringUID {
	LOADING,
	DOWNLOAD,

	SFX,
	MUSIC,

	DEVELOPER,
	QUIT,

	WARNDELETE,
	NEVERSHOWAGAIN,

	SELECT,
	LOCKED,

	BUY,

	START_STAIR,
	START_ZIGZAG,

	SELECT_CAT,

	TOMAIN,

	SETTING,
	LEADERBOARD,

	VIDEO,
	REVIEW,

	GACHA,
	CASH,

	RECOMMEND,
	JUMP,
	RUN,
	TALES,

	CAT,
	CAT_RECOMMEND,

	MODE,
	MODE_ZIGZAG,
	MODE_JUMP,
	LEFTWARD,
	RIGHTWARD,
	MODE_STEP_BACK,
	HOLD_TO_BACK,
	RELEASE_TO_BACK,

	MEMORY,
}
