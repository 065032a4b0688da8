/// <summary>
/// TextLib numbers (lib_Text.xml) by name, for TextLib.GetText.
/// </summary>
public class enumText
{
    /// <summary>
    /// Each value repeats its constant's name, so enumText.alert_358 passes the same key as the
    /// literal "alert_358". A misspelt constant fails to compile, where a misspelt literal would
    /// not. A new key needs a line whose name and value match.
    /// </summary>
    public const string alert_001 = "alert_001";
    public const string alert_322 = "alert_322";
    public const string alert_323 = "alert_323";
    public const string alert_358 = "alert_358";
    public const string alert_359 = "alert_359";
    public const string alert_360 = "alert_360";
    public const string alert_361 = "alert_361";
    public const string alert_362 = "alert_362";
    public const string alert_364 = "alert_364";
    public const string alert_379 = "alert_379";
    public const string alert_380 = "alert_380";
    public const string alert_384 = "alert_384";
    public const string alert_385 = "alert_385";
    public const string alert_387 = "alert_387";
    public const string alert_393 = "alert_393";
    public const string alert_394 = "alert_394";
    public const string alert_398 = "alert_398";
    public const string alert_399 = "alert_399";
    public const string alert_400 = "alert_400";
    public const string alert_401 = "alert_401";
    public const string alert_404 = "alert_404";
    public const string alert_454 = "alert_454";
    public const string alert_455 = "alert_455";
    public const string alert_492 = "alert_492";
    public const string alert_493 = "alert_493";
    public const string alert_558 = "alert_558";
    public const string alert_559 = "alert_559";
    public const string alert_560 = "alert_560";
    public const string alert_568 = "alert_568";
}
