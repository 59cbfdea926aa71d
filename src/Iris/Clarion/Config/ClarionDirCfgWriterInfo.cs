using System;

namespace Iris.Clarion.Config
{
   public class ClarionDirCfgWriterInfo
   {
      private readonly bool IsAMLFlavour;
      private readonly string InstallDir;
      private readonly string DataDir;

      public ClarionDirCfgWriterInfo(bool isAMLFlavour, string installDir, string dataDir)
      {
         IsAMLFlavour = isAMLFlavour;
         InstallDir = installDir;
         DataDir = dataDir;
      }

      /// <summary>
      /// Writes the flavour's .red and .ini files into the install directory and returns one line
      /// per file saying whether it was written.
      /// </summary>
      public string WriteConfigFiles()
      {
         string Flavour = (IsAMLFlavour == true) ? "AML" : "PCSR";
         return new System.Text.StringBuilder().
            AppendLine(WriteFile(Flavour + ".red", "[Common]", "*.tps = " + DataDir, "*.* = .;" + InstallDir)).
            Append(WriteFile(Flavour + ".ini", "[Directories]", "InstallDir=" + InstallDir, "DataDir=" + DataDir)).
            ToString();
      }

      private string WriteFile(string fileName, params string[] lines)
      {
         string FilePath = System.IO.Path.Combine(InstallDir, fileName);
         try
         {
            System.IO.File.WriteAllLines(FilePath, lines);
            return string.Format("Written [{0}]", FilePath);
         }
         catch (Exception Ex)
         {
            // One file failing does not stop the other.
            return string.Format("Could not write [{0}]: {1}", FilePath, Ex.Message);
         }
      }
   }
}
