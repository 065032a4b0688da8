// Stand-in for LGCoreLite's main-thread message pump (LGCoreLiteExt), which holds the results LGCoreLiteAPI posts.
namespace LGCoreLite {
using System;
using System.Collections.Generic;

/// <summary>
/// The SDK's main-thread pump: results of LGCoreLiteAPI calls wait here until Update, which
/// MsgProcessor calls once a frame, hands them to their callbacks.
/// </summary>
public class LGCoreLiteExt {
  private static readonly Queue<Action> pending = new Queue<Action>();

  internal static void Post(Action callback) {
    lock (pending) {
      pending.Enqueue(callback);
    }
  }

  /// <summary>
  /// Runs the callbacks queued before this call; ones they queue wait for the next frame.
  /// </summary>
  public static void Update() {
    Action[] due;
    lock (pending) {
      due = pending.ToArray();
      pending.Clear();
    }
    for (int i = 0; i < due.Length; i++) {
      due[i]();
    }
  }
}

}
