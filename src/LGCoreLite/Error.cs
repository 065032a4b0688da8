/*
 * Wraps a native error object held through a HandleRef and reads or writes its code and message by
 * interop calls. An instance either owns the native object, freeing it on Dispose or finalization,
 * or only borrows it. Both public constructors create an owned object. The copy constructor and
 * setMessage check for an exception raised on the native side and rethrow it in managed code.
 */
namespace LGCoreLite {
using System;
using System.Runtime.InteropServices;

public class Error : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal Error(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  public Error() : this(LGCoreLitePINVOKE.new_Error__SWIG_0(), true) {
  }
  
  public Error(Error rhs) : this(LGCoreLitePINVOKE.new_Error__SWIG_1(getCPtr(rhs)), true) {
    if (LGCoreLitePINVOKE.SWIGPendingException.Pending) throw LGCoreLitePINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so native calls receive a null pointer instead of
  /// failing with a managed null dereference.
  /// </summary>
  internal static HandleRef getCPtr(Error obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Error() {
    Dispose();
  }

  /// <summary>
  /// Deletes the native object at most once: clearing swigCMemOwn and zeroing the handle make a
  /// second call, such as the finalizer after an explicit Dispose, do nothing. A borrowed object
  /// only has its handle cleared.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LGCoreLitePINVOKE.delete_Error(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public enum ErrorCode {
    EC_NONE = 0,
    EC_INTERNAL_ERROR = 1,
    EC_INVALID_INPUT_PARAM = 2,
    EC_LOGIN_DETECTED_CHEAT = 11,
    EC_LOGIN_CANCEL = 12,
    EC_LOGIN_PROFILE_ERROR = 13,
    EC_LOGIN_DETECTED_APP_MODIFICATION = 15,
    EC_LOGIN_DETECTED_BLUESTACK = 16,
    EC_LOGIN_WEB_AUTH_FAIL = 17,
    EC_EXPIRED_ACCESS_TOKEN = 21,
    EC_NOT_EXIST_ACCESS_TOKEN = 22,
    EC_CHANNEL_API_FAIL = 31,
    EC_PLATFORM_MISSING_CONFIGURATION = 41,
    EC_PLATFORM_AUTHORIZATION_AGENT_NOT_AVAILABLE = 42,
    EC_PLATFORM_INTERNAL_INCONSISTENCY = 43,
    EC_PLATFORM_INVALID_SERVER_RESPONSE = 44,
    EC_PLATFORM_AUTHORIZATION_FAILED = 46,
    EC_UNKNOWN = -1
  }

  public Error.ErrorCode getCode() {
    // The native int is cast directly, so a value outside the listed members comes back as an
    // unnamed ErrorCode.
    Error.ErrorCode ret = (Error.ErrorCode)LGCoreLitePINVOKE.Error_getCode(swigCPtr);
    return ret;
  }

  public void setCode(int code) {
    LGCoreLitePINVOKE.Error_setCode(swigCPtr, code);
  }

  public string getMessage() {
    // Copies the native string as ANSI into a new managed string, and a zero pointer gives null.
    string ret = Marshal.PtrToStringAnsi(LGCoreLitePINVOKE.Error_getMessage(swigCPtr));
    return ret;
  }

  public void setMessage(string message) {
    LGCoreLitePINVOKE.Error_setMessage(swigCPtr, message);
    if (LGCoreLitePINVOKE.SWIGPendingException.Pending) throw LGCoreLitePINVOKE.SWIGPendingException.Retrieve();
  }

}

}
