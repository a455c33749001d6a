using System;
using UnityEngine;

using System.Runtime.InteropServices;

public class PluginBridge : MonoBehaviour
{
   
    [DllImport("JNIPlugin")]
    private static extern IntPtr PrintString();  
    [DllImport("JNIPlugin")]
    private static extern int updateGameDataCache(IntPtr cacheData);
    [DllImport("JNIPlugin")]
    private static extern int createMain();
    [DllImport("JNIPlugin")]
    private static extern int updateMain();
    [DllImport("JNIPlugin")]
    private static extern IntPtr updateJson(IntPtr cacheData);
    [DllImport("JNIPlugin")]
    private static extern IntPtr PrintString2(IntPtr dataString);
    [DllImport("JNIPlugin")]
    private static extern float AddTwoFloats(float f1, float f2);

    [DllImport("JNIPlugin")]
    static public extern void SetDebugFunction(IntPtr fp);

    // Kept alive so the native side can keep calling it.
    private static MyDelegate s_callbackDelegate;

    static public int updateMainJNI()
    {
        return updateMain();
    }
    static public int updateGameDataCacheString(string data)
    {
        
        // StringToHGlobalAnsi allocates unmanaged memory, released once the call returns.
        IntPtr cacheData = Marshal.StringToHGlobalAnsi(data);
        int result = updateGameDataCache(cacheData);
        Marshal.FreeHGlobal(cacheData);
        return result;
    }
    static public string updateJson(string json)
    {
       
        // Returns null if the native call returns a null pointer. The reply is copied before the
        // sent string is released.
        IntPtr cacheData = Marshal.StringToHGlobalAnsi(json);
        string reply = Marshal.PtrToStringAnsi(updateJson(cacheData));
        Marshal.FreeHGlobal(cacheData);
        return reply;
    }
    /// <summary>
    /// Cdecl must match the native side's calling convention or the stack is corrupted on callback.
    /// </summary>
    [UnmanagedFunctionPointerAttribute(CallingConvention.Cdecl)]
    public delegate void MyDelegate(string str);
    static void CallBackFunction(string str)
    {
        Debug.Log("::CallBack : " + str);
    }
    /// <summary>
    /// Must run before updateMainJNI, since it registers the log callback and then creates the
    /// native main object.
    /// </summary>
    static public void Init()
    {
        MyDelegate callback_delegate = new MyDelegate(CallBackFunction);
        s_callbackDelegate = callback_delegate;
        // Convert method calling function to IntPtr.
        IntPtr intptr_delegate =
        Marshal.GetFunctionPointerForDelegate(callback_delegate);
        SetDebugFunction(intptr_delegate);
        createMain();

    }

    void OnApplicationQuit()
    {
    }

}
