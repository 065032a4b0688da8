// Stand-in for LGCoreLite's SWIG value wrappers (UserProfile, UserProfileList, UserAuth, StringList, StringStringMap, Message, LoginInfo and the LGC* enums): plain in-process objects.
namespace LGCoreLite {
using System;
using System.Collections;
using System.Collections.Generic;

public class UserProfile : IDisposable {
  private string userId;
  private string displayName;
  private string pictureUrl;
  private string statusMessage;

  public UserProfile(string userId, string displayName, string pictureUrl, string statusMessage) {
    this.userId = userId;
    this.displayName = displayName;
    this.pictureUrl = pictureUrl;
    this.statusMessage = statusMessage;
  }

  public void Dispose() {
  }

  public string getUserId() {
    return userId;
  }

  public string getDisplayName() {
    return displayName;
  }

  public string getPictureUrl() {
    return pictureUrl;
  }

  public string getStatusMessage() {
    return statusMessage;
  }
}

public class UserProfileList : IEnumerable<UserProfile>, IDisposable {
  private readonly List<UserProfile> items = new List<UserProfile>();

  public int Count {
    get { return items.Count; }
  }

  public void Add(UserProfile profile) {
    items.Add(profile);
  }

  public void Dispose() {
  }

  public IEnumerator<UserProfile> GetEnumerator() {
    return items.GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return items.GetEnumerator();
  }
}

/// <summary>
/// The result of a login: the access token and the signed-in user's profile.
/// </summary>
public class UserAuth : IDisposable {
  private string accessToken;
  private UserProfile userProfile;

  public UserAuth(string accessToken, UserProfile userProfile) {
    this.accessToken = accessToken;
    this.userProfile = userProfile;
  }

  public void Dispose() {
  }

  public string getAccessToken() {
    return accessToken;
  }

  public UserProfile getUserProfile() {
    return userProfile;
  }
}

public class StringList : IEnumerable<string>, IDisposable {
  private readonly List<string> items = new List<string>();

  public int Count {
    get { return items.Count; }
  }

  public void Add(string value) {
    items.Add(value);
  }

  public void Dispose() {
  }

  public IEnumerator<string> GetEnumerator() {
    return items.GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator() {
    return items.GetEnumerator();
  }
}

public class StringStringMap : IDisposable {
  private readonly Dictionary<string, string> items = new Dictionary<string, string>();

  public string this[string key] {
    get { return items[key]; }
    set { items[key] = value; }
  }

  public void Dispose() {
  }
}

/// <summary>
/// A message to send to friends: a template id and the texts that fill the template.
/// </summary>
public class Message : IDisposable {
  private string templateId;
  private StringStringMap mainText;

  public Message() {
  }

  public void Dispose() {
  }

  public void setTemplateId(string templateId) {
    this.templateId = templateId;
  }

  public void setMainText(StringStringMap mainText) {
    this.mainText = mainText;
  }
}

/// <summary>
/// How to log in; only the LINE login is built.
/// </summary>
public class LoginInfo : IDisposable {
  private LoginInfo() {
  }

  public static LoginInfo buildLineLoginInfo() {
    return new LoginInfo();
  }

  public void Dispose() {
  }
}

/// <summary>
/// Server phase the SDK talks to (no value is named by the game).
/// </summary>
public enum LGCPhase {
}

public enum LGCLogLevel {
  LGCLogLevelDebug,
}

public enum LGCLoginState {
  LGCLoginStateLoggedIn,
}

public enum LGCInitState {
  LGCInitStateInitialized,
}

}
