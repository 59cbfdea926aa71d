/*
 * Tests the command-line program end to end by running its Main entry point with given arguments
 * and checking the console text it prints and the files it leaves in a fresh temporary install
 * directory. Bad arguments must print the syntax banner and every error found, and write nothing.
 * Good arguments must write the chosen flavour's .red and .ini files, and a failed file must not
 * stop the other.
 */
using System;
using Xunit;

namespace ClarionCfgWriter.Tests
{
   // Both tests swap Console.Out, so they stay in one class and never run at the same time.
   public class ProgramTests
   {
      /// <summary>
      /// Main is not public, so it is found and invoked through reflection while Console.Out points
      /// at a StringWriter; the finally block restores the real writer even if Main throws.
      /// </summary>
      private static string RunMain(params string[] args)
      {
         System.IO.TextWriter OldOut = Console.Out;
         System.IO.StringWriter Output = new System.IO.StringWriter();
         Console.SetOut(Output);
         try
         {
            typeof(Program).GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).
               Invoke(null, new object[] { args });
         }
         finally
         {
            Console.SetOut(OldOut);
         }
         return Output.ToString();
      }

      /// <summary>
      /// A new GUID-named folder per call keeps each run's files apart; nothing deletes it.
      /// </summary>
      private static string NewDir()
      {
         return System.IO.Directory.CreateDirectory(
            System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
      }

      [Fact]
      public void BadArgumentsPrintSyntaxThenEveryErrorAndWriteNothing()
      {
         string InstallDir = NewDir();
         string MissingDir = System.IO.Path.Combine(InstallDir, "missing");
         string Syntax = Environment.NewLine + "Contoso ClarionCfgWriter v1.0" + Environment.NewLine + "SYNTAX:";
         string BadFlavour = "Invalid flavour parameter . Valid flavours are 'AML' or 'PCSR'";

         string Output = RunMain("-InstallDir=" + InstallDir, "-DataDir=", "-Flavour=XYZ");
         Assert.StartsWith(Syntax, Output);
         Assert.Contains("Directory [] for parameter [DataDir] is invalid", Output);
         Assert.Contains(BadFlavour, Output);

         // The lower-case name still matches, but " AML" with its leading space is rejected, so
         // the flavour value is not trimmed.
         Output = RunMain("-installdir=" + InstallDir, "-DataDir=" + MissingDir, "-Flavour= AML");
         Assert.StartsWith(Syntax, Output);
         Assert.Contains("Directory [" + MissingDir + "] for parameter [DataDir] does not exist", Output);
         Assert.Contains(BadFlavour, Output);

         // "-Flavour" with no '=' gives an empty flavour, and with InstallDir absent both errors
         // are still reported together.
         Output = RunMain("-DataDir=" + InstallDir, "-Flavour");
         Assert.StartsWith(Syntax, Output);
         Assert.Contains("Missing [InstallDir] parameter", Output);
         Assert.Contains(BadFlavour, Output);

         // Any error means no file is written.
         Assert.Empty(System.IO.Directory.GetFileSystemEntries(InstallDir));
      }

      [Fact]
      public void GoodArgumentsWriteTheFlavoursFiles()
      {
         string InstallDir = NewDir();
         string DataDir = NewDir();

         // The spaces around the DataDir value are dropped, since the files must hold the bare
         // path; "Pcsr" is accepted and the files are named "PCSR".
         string Output = RunMain("-InstallDir=" + InstallDir, "-DataDir=  " + DataDir + " ", "-Flavour=Pcsr");
         Assert.Contains("Written [" + System.IO.Path.Combine(InstallDir, "PCSR.red") + "]", Output);
         Assert.Contains("Written [" + System.IO.Path.Combine(InstallDir, "PCSR.ini") + "]", Output);
         Assert.Equal(new string[] { "[Common]", "*.tps = " + DataDir, "*.* = .;" + InstallDir },
            System.IO.File.ReadAllLines(System.IO.Path.Combine(InstallDir, "PCSR.red")));
         Assert.Equal(new string[] { "[Directories]", "InstallDir=" + InstallDir, "DataDir=" + DataDir },
            System.IO.File.ReadAllLines(System.IO.Path.Combine(InstallDir, "PCSR.ini")));

         // A directory where AML.ini should go makes that file fail, and AML.red is still written.
         System.IO.Directory.CreateDirectory(System.IO.Path.Combine(InstallDir, "AML.ini"));
         // Lower-case names and a lower-case flavour work too.
         Output = RunMain("-installdir=" + InstallDir, "-datadir=" + DataDir, "-Flavour=aml");
         Assert.Contains("Could not write [" + System.IO.Path.Combine(InstallDir, "AML.ini") + "]: ", Output);
         Assert.Contains("Written [" + System.IO.Path.Combine(InstallDir, "AML.red") + "]", Output);
         Assert.Equal(new string[] { "[Common]", "*.tps = " + DataDir, "*.* = .;" + InstallDir },
            System.IO.File.ReadAllLines(System.IO.Path.Combine(InstallDir, "AML.red")));
      }
   }
}
