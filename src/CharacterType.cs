/*
 * Bit flags for character kinds, so one value can hold several kinds together.
 */
using System;

[Serializable, Flags]
public enum CharacterType {
    None = 0,
    Adult_Male = 1 << 0,
    Adult_Female = 1 << 1,
    Kid_Male = 1 << 2,
    Kid_Female = 1 << 3,
    Baby = 1 << 4,
    Cat = 1 << 5,

    //Combinations
    Any_Kid = Kid_Male | Kid_Female,
    Any_Adult = Adult_Male | Adult_Female,
    /// <summary>
    /// Any_GrownUp works out to 15 and Any to 63.
    /// </summary>
    Any_GrownUp = Any_Kid | Any_Adult,
    Cat_Or_Baby = Cat | Baby,
    Any = Any_GrownUp | Cat_Or_Baby
}
