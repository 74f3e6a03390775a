/*
 * Compile-time string constants for four achievement identifiers, used by name. The names differ
 * only in their count of trailing underscores.
 */
using UnityEngine;




public static class GPGSIds
{
    public const string achievement____ = "ACHIEVEMENT_ID_PLACEHOLDER_1";
    public const string achievement___ = "ACHIEVEMENT_ID_PLACEHOLDER_2";
    public const string achievement_ = "ACHIEVEMENT_ID_PLACEHOLDER_3";
    public const string achievement__ = "ACHIEVEMENT_ID_PLACEHOLDER_4";
}
