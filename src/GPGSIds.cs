/// <summary>
/// Holds the achievement identifier strings as compile-time constants, so callers refer to an
/// achievement by field name rather than by literal. Fields are declared out of numeric order, and
/// the unsuffixed achievement field maps to the first identifier. Because they are const, values
/// are built into calling code at compile time, so changing one requires rebuilding every
/// referencing assembly.
/// </summary>
public static class GPGSIds
{
    public const string achievement_3 = "ACHIEVEMENT_3_ID";
    public const string achievement_4 = "ACHIEVEMENT_4_ID";
    public const string achievement_5 = "ACHIEVEMENT_5_ID";
    public const string achievement_6 = "ACHIEVEMENT_6_ID";
    public const string achievement_7 = "ACHIEVEMENT_7_ID";
    public const string achievement_8 = "ACHIEVEMENT_8_ID";
    public const string achievement_9 = "ACHIEVEMENT_9_ID";
    public const string achievement_16 = "ACHIEVEMENT_16_ID";
    public const string achievement_17 = "ACHIEVEMENT_17_ID";
    public const string achievement_18 = "ACHIEVEMENT_18_ID";
    public const string achievement_19 = "ACHIEVEMENT_19_ID";
    public const string achievement_10 = "ACHIEVEMENT_10_ID";
    public const string achievement_11 = "ACHIEVEMENT_11_ID";
    public const string achievement_12 = "ACHIEVEMENT_12_ID";
    public const string achievement_13 = "ACHIEVEMENT_13_ID";
    public const string achievement_14 = "ACHIEVEMENT_14_ID";
    public const string achievement_15 = "ACHIEVEMENT_15_ID";
    public const string achievement_20 = "ACHIEVEMENT_20_ID";
    public const string achievement = "ACHIEVEMENT_1_ID";
    public const string achievement_2 = "ACHIEVEMENT_2_ID";
}
