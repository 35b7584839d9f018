/// <summary>
/// Animation state names, animator parameter names and underscore-prefixed shader property names as
/// constants. Values need not match the constant names: aniAttack1 is "attack01" and aniIntro is
/// capitalized, so each string must match the asset exactly.
/// </summary>
public class StringEnum
{
    public const string aniIdle = "idle";
    public const string aniIdle2 = "idle2";
    public const string aniIdle3 = "idle3";
    public const string aniAttack0 = "attack0";
    public const string aniAttack1 = "attack01";
    public const string aniSkill0 = "skill0";
    public const string aniSkill1 = "skill01";
    public const string aniDie = "die";
    public const string aniWalk = "walk";
    public const string aniWin = "win";
    public const string aniIntro = "Intro";
    public const string aniKnockback = "knockback";
    public const string aniNone = "none";
    public const string aniContinue = "continue";

    public const string attackSpeed = "AttackSpeed";
    public const string attackIndex = "AttackIndex";
    public const string blendAmount = "_blendamount";
    public const string outlineWidth = "_outline_width";
}
