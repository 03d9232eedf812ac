/// <summary>
/// Start-up flags: isInnerPlayer marks an internal tester build; step X blocks the SDK login after
/// a forced update.
/// </summary>
public static class Drive {
    public enum DriveStep {
        none,
        X
    }

    public static bool isInnerPlayer = false;
    public static DriveStep step = DriveStep.none;
}
