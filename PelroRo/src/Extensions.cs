/*
 * Conversion helpers on object that forward to System.Convert.
 */
using System;



namespace PelroRo {



  public static class Extensions {

    public static short ToInt16(this object Instance) => Convert.ToInt16(Instance);

    public static int ToInt32(this object Instance) => Convert.ToInt32(Instance);

    public static long ToInt64(this object Instance) => Convert.ToInt64(Instance);

    /// <summary>
    /// Converts to an integer first, so any nonzero number gives true and null gives false.
    /// </summary>
    public static bool ToBoolean(this object Instance) => Convert.ToBoolean(Convert.ToInt32(Instance));

    public static bool IsNull(this object Instance) => Instance == null;

  } // Extensions

}
