/*
 * Languages available for the game's text, eleven in all.
 */
using UnityEngine;

namespace ZenraNia
{
    public enum SupportedLanguage
    {
        English,
        Spanish,
        Portuguese,
        Russian,
        French,
        Italian,
        German,
        Swedish,
        Korean,
        Japanese,
        Chinese
    }
}
