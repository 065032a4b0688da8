/*
 * Calls LGCoreLiteExt.Update once per Unity frame.
 */
using UnityEngine;

namespace LGCoreLite {
    public class MsgProcessor : MonoBehaviour {
    void Update () {
        LGCoreLiteExt.Update();
    }
  }
}
