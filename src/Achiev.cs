/*
 * Holds the achievement id strings used by the game. Callers such as the death screen and the menu
 * pass one of these constants to UpUpSocial.Unlock to award that achievement.
 */
using UnityEngine;

/// <summary>
/// A static class with only constants, so ids are read as Achiev.Name and nothing is ever
/// constructed. Each value is used as given, with no parsing.
/// </summary>
public static class Achiev {
    public const string HeavyBag                    = "CgkIzcG18sMaEAIQAg";
    public const string FullBag                     = "CgkIzcG18sMaEAIQAw";
    public const string CantFit                     = "CgkIzcG18sMaEAIQBA";
    public const string JuniorCollector             = "CgkIzcG18sMaEAIQBQ";
    public const string ExperiencedCollector        = "CgkIzcG18sMaEAIQBg";
    public const string SeniorCollector             = "CgkIzcG18sMaEAIQBw";
    public const string PowerUp                     = "CgkIzcG18sMaEAIQCA";
    public const string BuffEnthusiast              = "CgkIzcG18sMaEAIQCQ";
    public const string BuffPro                     = "CgkIzcG18sMaEAIQCg";
    public const string BuffAddicted                = "CgkIzcG18sMaEAIQCw";
    public const string Almighty                    = "CgkIzcG18sMaEAIQDA";
    /// <summary>
    /// Unlocked by the score screen when the run's best height is at least half the mountain
    /// height.
    /// </summary>
    public const string HalfwayThere                = "CgkIzcG18sMaEAIQDQ";
    public const string MountainMaster              = "CgkIzcG18sMaEAIQDg";
    public const string SafeHaven                   = "CgkIzcG18sMaEAIQDw";
    public const string GettinSerious               = "CgkIzcG18sMaEAIQEA";
    public const string HarderBetter                = "CgkIzcG18sMaEAIQEQ";
    public const string Underdressed                = "CgkIzcG18sMaEAIQEg";
    public const string OlympicMedalist             = "CgkIzcG18sMaEAIQEw";
    public const string EveryStepCounts             = "CgkIzcG18sMaEAIQFA";
    public const string QuickClimber                = "CgkIzcG18sMaEAIQFQ";
    public const string FasterThanLight             = "CgkIzcG18sMaEAIQFg";
    public const string HaveYouHeardOfSpeedrunning  = "CgkIzcG18sMaEAIQFw";
    public const string SecretStar                  = "CgwZhmG41cAoETCXPY";
    public const string FullConstellation           = "CgkIzcG18sMaEAIQGQ";
    /// <summary>
    /// Unlocked when the start screen's button handler receives the "CREDITS" id.
    /// </summary>
    public const string ThankYou                    = "CgkIzcG18sMaEAIQGg";
}
