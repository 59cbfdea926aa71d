using System;

namespace ClarionCfgWriter
{
   /// <summary>
   /// Console entry point that checks the command-line arguments and then writes the Clarion config
   /// files or prints the syntax and the collected errors.
   /// </summary>
   public static class Program
   {
      public const string ARG_INSTALLDIR = "InstallDir";
      public const string ARG_DATADIR = "DataDir";
      public const string ARG_FLAVOUR = "Flavour";

      /// <summary>
      /// Every check adds its message to Errors, so a single run can report several problems;
      /// config files are written only when all three arguments pass.
      /// </summary>
      static void Main(string[] args)
      {
         Iris.IfxLite.CommandLineArgs CommandArgs = new Iris.IfxLite.CommandLineArgs(args);
         System.Text.StringBuilder Errors = new System.Text.StringBuilder();

         bool IsAMLFlavour = true;

         string InstallDir = string.Empty;
         string DataDir = string.Empty;
         string Flavour = string.Empty;

         // All three checks run without short-circuiting, so each missing or bad argument is
         // reported. Flavour is also required, because a missing one adds an error and returns
         // false, but it is not checked as a path.
         bool bIsInstallDir = CheckForMissingArg(CommandArgs, Errors, ARG_INSTALLDIR, true, out InstallDir);
         bool bIsDataDir = CheckForMissingArg(CommandArgs, Errors, ARG_DATADIR, true, out DataDir);
         bool bIsFlavour = CheckForMissingArg(CommandArgs, Errors, ARG_FLAVOUR, false, out Flavour);

         if (bIsFlavour == true)
         {
            // Matching ignores case, so "aml" or "Pcsr" are accepted. Any other value falls to the
            // error branch.
            if (string.Equals(CommandArgs[ARG_FLAVOUR], "AML", StringComparison.OrdinalIgnoreCase) == true)
            {
               IsAMLFlavour = true;
            }
            else if (string.Equals(CommandArgs[ARG_FLAVOUR], "PCSR", StringComparison.OrdinalIgnoreCase) == true)
            {
               IsAMLFlavour = false;
            }
            else
            {
               Errors.AppendLine().
                  AppendLine("Invalid flavour parameter . Valid flavours are 'AML' or 'PCSR'").
                  AppendLine();
               // Clearing the flag stops the write below. The error message has already been
               // recorded.
               bIsFlavour = false;
            }
         }

         if ((bIsInstallDir == true) && (bIsDataDir == true) && (bIsFlavour == true))
         {
            Iris.Clarion.Config.ClarionDirCfgWriterInfo ClarionCreatorInfo =
               new Iris.Clarion.Config.ClarionDirCfgWriterInfo(IsAMLFlavour, InstallDir, DataDir);

            // The text WriteConfigFiles returns is printed under the version banner.
            string Result = ClarionCreatorInfo.WriteConfigFiles();
            Console.WriteLine(new System.Text.StringBuilder().
               AppendLine().
               AppendLine("Contoso ClarionCfgWriter v1.0").
               AppendLine().
               AppendLine(Result).
               ToString());
         }
         else
         {
            // The syntax banner goes in front of the errors already collected.
            AddSyntax(Errors);
            Console.WriteLine(Errors.ToString());
         }
      }

      private static void AddSyntax(System.Text.StringBuilder errors)
      {
         // Add syntax
         System.Text.StringBuilder sbSyntax = new System.Text.StringBuilder();
         sbSyntax.
            AppendLine().
            AppendLine("Contoso ClarionCfgWriter v1.0").
            AppendLine("SYNTAX:").
            AppendLine().
            Append("ClarionCfgWriter -InstallDir=").
            Append('"').
            Append("<installdir>").
            Append('"').
            Append(" -DataDir=").
            Append('"').
            Append("<datadir>").
            Append('"').
            Append(" -Flavour=AML|PCSR").
            AppendLine().
            AppendLine();

         // Inserting at index 0 puts the syntax block before the error lines that were appended
         // earlier.
         errors.Insert(0, sbSyntax);
      }

      /// <summary>
      /// Returns true only when the argument is present and, for path arguments, passes
      /// ValidatePath and names a directory that exists.
      /// </summary>
      private static bool CheckForMissingArg(Iris.IfxLite.CommandLineArgs cmdArgs,
         System.Text.StringBuilder errors,
         string argName,
         bool isPathArg,
         out string argValue)
      {
         // The out parameter is set first so it stays empty when the argument is missing.
         argValue = string.Empty;
         bool bResult = cmdArgs.ContainsKey(argName);
         if (bResult == false)
         {
            errors.
               AppendLine().
               AppendFormat("Missing [{0}] parameter", argName).
               AppendLine();
         }
         else
         {
            // Trimming removes surrounding whitespace before the value is validated and returned.
            argValue = cmdArgs[argName].Trim();
            if (isPathArg == true)
            {
               // ValidatePath can clear bResult through ref. A path it rejects is reported as
               // "invalid" and is never checked for existence, so each bad path gives one message.
               Iris.IfxLite.PathsEx.ValidatePath(argValue, errors, ref bResult);
               if (bResult == true)
               {
                  bResult = System.IO.Directory.Exists(argValue);
                  if (bResult == false)
                  {
                     errors.
                        AppendLine().
                        AppendFormat("Directory [{0}] for parameter [{1}] does not exist", argValue, argName).
                        AppendLine();
                  }
               }
               else
               {
                  errors.
                     AppendLine().
                     AppendFormat("Directory [{0}] for parameter [{1}] is invalid", argValue, argName).
                     AppendLine();
               }
            }
         }
         return bResult;
      }
   }
}
