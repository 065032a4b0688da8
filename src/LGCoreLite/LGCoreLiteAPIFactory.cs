// Stand-in for the SWIG wrapper of LGCoreLite's API factory (it hands out LGCoreLiteAPI, so it lives in the game assembly).
namespace LGCoreLite {

/// <summary>
/// Hands out wrappers of the one SDK instance. Disposing a wrapper leaves the instance alive.
/// </summary>
public class LGCoreLiteAPIFactory {
  private static bool created;

  public static LGCoreLiteAPI createInstance() {
    created = true;
    return new LGCoreLiteAPI();
  }

  /// <summary>
  /// Null until createInstance has run.
  /// </summary>
  public static LGCoreLiteAPI getInstance() {
    return created ? new LGCoreLiteAPI() : null;
  }
}

}
