/*
 * Names the three possible results of comparing version A with version B.
 */
namespace STB.Utilities
{
  public enum VersionComparison
  {
    AisGreaterThanB,
    BisGreaterThanA,
    AisEqualToB
  }
}
