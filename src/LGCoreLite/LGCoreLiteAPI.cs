// Stand-in for the SWIG wrapper of LGCoreLite's API object (the native service runs in-process; it names the game's Error, so it lives in the game assembly).
namespace LGCoreLite {
using System;

/// <summary>
/// The account SDK's entry point, standing in for the native service in-process: init always
/// succeeds, login signs a stand-in LINE user in, whose friends are the LINE stand-in's
/// (LineSdk.Friends, none of whom plays the game), and messages are sent.
/// Results reach their callbacks through LGCoreLiteExt.Update, as native results do.
/// </summary>
public class LGCoreLiteAPI : IDisposable {
  public delegate void RetryLoginCallback();
  public delegate void LoginResultCallback(LGCLoginState loginState, UserAuth authInfo, Error error);
  public delegate void UserProfileCallback(bool isSuccess, UserProfile profile, Error error);
  public delegate void UserProfileListCallback(bool isSuccess, int offset, int limit, int total, UserProfileList userProfileList, Error error);
  public delegate void SendMessageCallback(bool isSuccess, Error error);

  private const string STAND_IN_USER_ID = "U00000000000000000000000000000001";
  private const string STAND_IN_TOKEN = "stand-in-access-token";

  /// <summary>
  /// Called when the SDK wants the game to log in again.
  /// </summary>
  public static RetryLoginCallback OnRetryLogin;

  /// <summary>
  /// Called when a login finishes.
  /// </summary>
  public static LoginResultCallback OnLoginResult;

  // The state of the one native instance, shared by every wrapper.
  private static bool initialized;
  private static UserAuth auth;

  internal LGCoreLiteAPI() {
  }

  /// <summary>
  /// Wrappers do not own the instance, so there is nothing to free.
  /// </summary>
  public void Dispose() {
    GC.SuppressFinalize(this);
  }

  public LGCInitState init(string appId, LGCLogLevel logLevel, LGCPhase phase, int timeoutInterval) {
    initialized = true;
    return LGCInitState.LGCInitStateInitialized;
  }

  public void enableCrashReport() {
  }

  public void pause() {
  }

  public void resume() {
  }

  /// <summary>
  /// Signs the stand-in user in and reports it through OnLoginResult.
  /// </summary>
  public void login(LoginInfo loginInfo) {
    if (!initialized) {
      return;
    }
    auth = new UserAuth(STAND_IN_TOKEN, new UserProfile(STAND_IN_USER_ID, "LINE User", string.Empty, string.Empty));
    UserAuth result = auth;
    LGCoreLiteExt.Post(delegate {
      if (OnLoginResult != null) {
        OnLoginResult(LGCLoginState.LGCLoginStateLoggedIn, result, null);
      }
    });
  }

  public void deleteAuthInfo() {
    auth = null;
  }

  public void getUserProfile(UserProfileCallback callback) {
    UserAuth current = auth;
    LGCoreLiteExt.Post(delegate {
      if (current != null) {
        callback(true, current.getUserProfile(), null);
      } else {
        callback(false, null, NoTokenError());
      }
    });
  }

  public void getUserFriends(int offset, int limit, UserProfileListCallback callback) {
    PostPage(offset, limit, LineSdk.Friends, callback);
  }

  public void getGameFriends(int offset, int limit, UserProfileListCallback callback) {
    PostPage(offset, limit, new System.Collections.Generic.List<UserProfile>(), callback);
  }

  public void getNonGameFriends(UserProfileListCallback callback) {
    PostPage(1, LineSdk.Friends.Count, LineSdk.Friends, callback);
  }

  /// <summary>
  /// The friends from place offset on (counted from 1, as the demo asks), at most limit of them;
  /// the total counts them all.
  /// </summary>
  private void PostPage(int offset, int limit, System.Collections.Generic.List<UserProfile> friends, UserProfileListCallback callback) {
    UserProfileList page = new UserProfileList();
    for (int i = Math.Max(offset, 1) - 1; i < friends.Count && page.Count < limit; i++) {
      page.Add(friends[i]);
    }
    PostList(offset, limit, page, friends.Count, callback);
  }

  /// <summary>
  /// Profiles of the given users: only the signed-in user is known.
  /// </summary>
  public void getProfiles(StringList userIdList, UserProfileListCallback callback) {
    UserProfileList list = new UserProfileList();
    if (auth != null) {
      foreach (string userId in userIdList) {
        if (userId == auth.getUserProfile().getUserId()) {
          list.Add(auth.getUserProfile());
        }
      }
    }
    PostList(0, userIdList.Count, list, list.Count, callback);
  }

  public void sendMessage(StringList userIdList, Message message, SendMessageCallback callback) {
    bool loggedIn = auth != null;
    LGCoreLiteExt.Post(delegate {
      if (loggedIn) {
        callback(true, null);
      } else {
        callback(false, NoTokenError());
      }
    });
  }

  private void PostList(int offset, int limit, UserProfileList list, int total, UserProfileListCallback callback) {
    bool loggedIn = auth != null;
    LGCoreLiteExt.Post(delegate {
      if (loggedIn) {
        callback(true, offset, limit, total, list, null);
      } else {
        callback(false, offset, limit, 0, null, NoTokenError());
      }
    });
  }

  private static Error NoTokenError() {
    Error error = new Error();
    error.setCode((int)Error.ErrorCode.EC_NOT_EXIST_ACCESS_TOKEN);
    error.setMessage("not logged in");
    return error;
  }
}

}
