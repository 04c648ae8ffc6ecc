/// <summary>
/// Commit identifier compiled into the build as a constant string.
/// </summary>
public static class BuildCommit {
  public const string CommitSHA = "LOCAL";
}
