/// <summary>
/// AdMonth
/// </summary>
public enum AdMonth {
	/// <summary>
	/// Declared order gives JANUARY the value 0, not 1.
	/// </summary>
	JANUARY,
    FEBRUARY,
    MARCH,
    APRIL,
    MAY,
    JUNE,
    JULY,
    AUGUST,
    SEPTEMBER,
    OCTOBER,
    NOVEMBER,
    DECEMBER
};
/// <summary>
/// AdGender
/// </summary>
public enum AdGender {
	 /// <summary>
	 /// UNKNOWN is first, so it is the default value.
	 /// </summary>
	 UNKNOWN,
     MALE,
     FEMALE
};

/// <summary>
/// AdSize Enumeration
/// </summary>
public enum AdSize {
	/// <summary>320x50 banner</summary>
    BANNER,
    /// <summary>300x250 medium rectangle</summary>
    IAB_MRECT,
    /// <summary>468x60 full banner</summary>
    IAB_BANNER,
    /// <summary>728x90 leaderboard</summary>
    IAB_LEADERBOARD,
    /// <summary>Smart banner on phones or leaderboard on tablets</summary>
    SMART_BANNER   
};

/// <summary>
/// AdHorizontalPosition Enumeration
/// </summary>
public enum AdHorizontalPosition {
    /// <summary>Center Horizontal</summary>
    CENTER_HORIZONTAL,
    /// <summary>Left</summary>
    LEFT,
    /// <summary>Right</summary>
    RIGHT    
};

/// <summary>
/// AdVerticalPosition Enumeration
/// </summary>
public enum AdVerticalPosition {
	/// <summary>Center Vertical</summary>
    CENTER_VERTICAL,
    /// <summary>Top</summary>
    TOP,
    /// <summary>Bottom</summary>
    BOTTOM
};

/// <summary>
/// AdOrientation Enumeration
/// </summary>
public enum AdOrientation : int { 
	/// <summary>
	/// Explicit int base, so these values can be cast to and from int.
	/// </summary>
	HORIZONTAL, VERTICAL 
};

/// <summary>
/// DARK is 0 and is the default value.
/// </summary>
public enum AdMockupStyle : int {
	DARK, LIGHT
};
