using System;

namespace Iris.IfxLite
{
   /// <summary>
   /// Arguments given as -Name=Value, keyed by name ignoring case. The value is kept exactly as
   /// given; an argument with no '=' has an empty value.
   /// </summary>
   public class CommandLineArgs : System.Collections.Generic.Dictionary<string, string>
   {
      public CommandLineArgs(string[] args)
         : base(StringComparer.OrdinalIgnoreCase)
      {
         foreach (string Arg in args)
         {
            int EqualsIndex = Arg.IndexOf('=');
            string Name = (EqualsIndex < 0) ? Arg : Arg.Substring(0, EqualsIndex);
            if (Name.StartsWith("-") == true)
            {
               Name = Name.Substring(1);
            }
            this[Name] = (EqualsIndex < 0) ? string.Empty : Arg.Substring(EqualsIndex + 1);
         }
      }
   }
}
