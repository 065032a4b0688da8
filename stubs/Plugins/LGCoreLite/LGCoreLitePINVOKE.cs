// Stand-in for LGCoreLite's native library as its SWIG wrappers reach it (LGCoreLitePINVOKE): the native objects (Error, IsAuthValidListener) live in-process behind handle numbers.
namespace LGCoreLite {
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class LGCoreLitePINVOKE {

  /// <summary>
  /// Holds an exception raised on the native side until the wrapper rethrows it.
  /// </summary>
  public class SWIGPendingException {
    [ThreadStatic]
    private static Exception pendingException;

    public static bool Pending {
      get { return pendingException != null; }
    }

    public static Exception Retrieve() {
      Exception e = pendingException;
      pendingException = null;
      return e;
    }

    internal static void Set(Exception e) {
      pendingException = e;
    }
  }

  private class NativeError {
    public int code;
    public string message = string.Empty;
    // ANSI copy of message handed out by Error_getMessage, freed when replaced or deleted.
    public IntPtr messageAnsi = IntPtr.Zero;
  }

  private class NativeIsAuthValidListener {
    public Delegate director;
  }

  private static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
  private static long lastHandle;

  private static IntPtr Register(object native) {
    lock (objects) {
      IntPtr handle = new IntPtr(++lastHandle);
      objects[handle] = native;
      return handle;
    }
  }

  private static T Lookup<T>(HandleRef self) where T : class {
    lock (objects) {
      object native;
      objects.TryGetValue(self.Handle, out native);
      return native as T;
    }
  }

  private static void Unregister(HandleRef self) {
    lock (objects) {
      objects.Remove(self.Handle);
    }
  }

  public static IntPtr new_Error__SWIG_0() {
    return Register(new NativeError());
  }

  /// <summary>
  /// Copy of rhs; a null rhs is an error, as in the native copy constructor.
  /// </summary>
  public static IntPtr new_Error__SWIG_1(HandleRef rhs) {
    NativeError src = Lookup<NativeError>(rhs);
    if (src == null) {
      SWIGPendingException.Set(new ArgumentNullException("rhs", "LGCoreLite::Error const & reference is null"));
      return IntPtr.Zero;
    }
    NativeError copy = new NativeError();
    copy.code = src.code;
    copy.message = src.message;
    return Register(copy);
  }

  public static void delete_Error(HandleRef self) {
    NativeError err = Lookup<NativeError>(self);
    if (err != null && err.messageAnsi != IntPtr.Zero) {
      Marshal.FreeHGlobal(err.messageAnsi);
      err.messageAnsi = IntPtr.Zero;
    }
    Unregister(self);
  }

  public static int Error_getCode(HandleRef self) {
    NativeError err = Lookup<NativeError>(self);
    return err != null ? err.code : 0;
  }

  public static void Error_setCode(HandleRef self, int code) {
    NativeError err = Lookup<NativeError>(self);
    if (err != null) {
      err.code = code;
    }
  }

  public static IntPtr Error_getMessage(HandleRef self) {
    NativeError err = Lookup<NativeError>(self);
    if (err == null) {
      return IntPtr.Zero;
    }
    if (err.messageAnsi == IntPtr.Zero) {
      err.messageAnsi = Marshal.StringToHGlobalAnsi(err.message);
    }
    return err.messageAnsi;
  }

  public static void Error_setMessage(HandleRef self, string message) {
    if (message == null) {
      SWIGPendingException.Set(new ArgumentNullException("message", "null string"));
      return;
    }
    NativeError err = Lookup<NativeError>(self);
    if (err != null) {
      err.message = message;
      if (err.messageAnsi != IntPtr.Zero) {
        Marshal.FreeHGlobal(err.messageAnsi);
        err.messageAnsi = IntPtr.Zero;
      }
    }
  }

  public static IntPtr new_IsAuthValidListener() {
    return Register(new NativeIsAuthValidListener());
  }

  public static void delete_IsAuthValidListener(HandleRef self) {
    Unregister(self);
  }

  /// <summary>
  /// Hooks the managed override (a (bool isValid, IntPtr error) delegate, or null) to the native
  /// listener.
  /// </summary>
  public static void IsAuthValidListener_director_connect(HandleRef self, Delegate delegate0) {
    NativeIsAuthValidListener listener = Lookup<NativeIsAuthValidListener>(self);
    if (listener != null) {
      listener.director = delegate0;
    }
  }

  /// <summary>
  /// The virtual call: goes to the managed override when one is hooked, else to the native body.
  /// </summary>
  public static void IsAuthValidListener_onIsAuthValidAsyncComplete(HandleRef self, bool isValid, HandleRef error) {
    NativeIsAuthValidListener listener = Lookup<NativeIsAuthValidListener>(self);
    if (listener != null && listener.director != null) {
      listener.director.DynamicInvoke(isValid, error.Handle);
      return;
    }
    IsAuthValidListener_onIsAuthValidAsyncCompleteSwigExplicitIsAuthValidListener(self, isValid, error);
  }

  /// <summary>
  /// The native base body: the listener does nothing with the result.
  /// </summary>
  public static void IsAuthValidListener_onIsAuthValidAsyncCompleteSwigExplicitIsAuthValidListener(HandleRef self, bool isValid, HandleRef error) {
  }
}

}
