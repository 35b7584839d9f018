/*
 * Enums naming text categories and which of an entry's four strings to select.
 */
using System;


public struct LanguageDefine
{
    public enum Type        { Common, Login, Dialogue, Hero, Item, Rune, Skill, Stage, Unit, Error,
        Shop, Mission, Nation, Help, percentInfo, nickInfo, Term }

    public enum StringType { name, desc, desc2,desc3 }
}
