using System;

namespace Iris.IfxLite
{
   public static class PathsEx
   {
      /// <summary>
      /// Sets result to false when the path is empty or not well formed. Appends no message: the
      /// caller reports the bad path.
      /// </summary>
      public static void ValidatePath(string path, System.Text.StringBuilder errors, ref bool result)
      {
         try
         {
            System.IO.Path.GetFullPath(path);
         }
         catch (ArgumentException)
         {
            result = false;
         }
      }
   }
}
