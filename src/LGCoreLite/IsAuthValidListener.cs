/*
 * Passes an asynchronous auth-validity result from native code to managed code. The public
 * constructor creates and owns a native listener, and SwigDirectorConnect then registers a
 * delegate with it. Native code calls that delegate, which wraps the error pointer in a non-owning
 * Error and calls onIsAuthValidAsyncComplete. A subclass overrides that method to receive the
 * result.
 */
namespace LGCoreLite {
using System;
using System.Runtime.InteropServices;

public class IsAuthValidListener : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IsAuthValidListener(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }
  
  public IsAuthValidListener() : this(LGCoreLitePINVOKE.new_IsAuthValidListener(), true) {
    SwigDirectorConnect();
  }
  
  /// <summary>
  /// Parameter types used to find onIsAuthValidAsyncComplete(bool, Error) by reflection.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { typeof(bool), typeof(Error) };
  

  static internal HandleRef getCPtr(IsAuthValidListener obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IsAuthValidListener() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          LGCoreLitePINVOKE.delete_IsAuthValidListener(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void onIsAuthValidAsyncComplete(bool isValid, Error error) {
    // Takes the explicit native entry point when a subclass overrides the method and the plain one
    // otherwise.
    if (SwigDerivedClassHasMethod("onIsAuthValidAsyncComplete", swigMethodTypes0)) LGCoreLitePINVOKE.IsAuthValidListener_onIsAuthValidAsyncCompleteSwigExplicitIsAuthValidListener(swigCPtr, isValid, Error.getCPtr(error)); else LGCoreLitePINVOKE.IsAuthValidListener_onIsAuthValidAsyncComplete(swigCPtr, isValid, Error.getCPtr(error));
  }

  private void SwigDirectorConnect() {
    // Without an override swigDelegate0 stays null, and null is passed to director_connect.
    if (SwigDerivedClassHasMethod("onIsAuthValidAsyncComplete", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateIsAuthValidListener_0(SwigDirectoronIsAuthValidAsyncComplete);
    LGCoreLitePINVOKE.IsAuthValidListener_director_connect(swigCPtr, swigDelegate0);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    System.Reflection.MethodInfo methodInfo = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
    // True only when the method found is declared in a subclass, meaning it was overridden.
    bool hasDerivedMethod = methodInfo.DeclaringType.IsSubclassOf(typeof(IsAuthValidListener));
    return hasDerivedMethod;
  }

  private void SwigDirectoronIsAuthValidAsyncComplete(bool isValid, IntPtr error) {
    // This Error does not own the native pointer, so disposing it frees nothing, and a zero
    // pointer arrives as null.
    onIsAuthValidAsyncComplete(isValid, (error == IntPtr.Zero) ? null : new Error(error, false));
  }

  public delegate void SwigDelegateIsAuthValidListener_0(bool isValid, IntPtr error);
  /// <summary>
  /// Kept in a field so the delegate handed to native code stays reachable as long as this object
  /// does.
  /// </summary>
  private SwigDelegateIsAuthValidListener_0 swigDelegate0;

}

}
