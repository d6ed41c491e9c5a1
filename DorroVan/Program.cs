/*
 * Builds a settings object from command-line switches, writes it to disk with binary serialization
 * and exits with a status code. Main scans the arguments for a debug switch and optional
 * config-file and export-folder paths. When either path is missing it falls back to a location
 * under the user's application-data or personal folder. The export folder becomes the first and
 * active folder of a Configuration, which BinaryFormatter writes to the config path. An exception
 * in parsing or writing is printed and sets the exit code to 1.
 */
using System;
using BusinessLogic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace DorroVan
{
    class Program
    {
        static void Main(string[] args)
        {
            // Exit code for the process: stays 0 on success and becomes 1 only in the catch block.
            int returnwert = 0;
            bool debug = false;


            try
            {
                String AppData = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                String GALTAFENOutlookConnectorPath = AppData + "\\vendor.example\\GALTAFENOutlookConnector\\config.cfg";

                String Eigene = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                String PCCCADDIEOrdnerpfad = Eigene + "\\an PC CADDIE";


                // An empty string means "not given". Because the check after parsing uses Length,
                // an explicitly passed empty argument also falls back to the default.
                String CustomConfigPath = "";
                String CustomExportFolder = "";


                for (int i = 0; i < args.Length; i++)
                {
                    // Lowercasing is used only to match switches, so "/F" works like "/f", while
                    // path values are read from args unchanged. Arguments that are not switches
                    // fall through the switch and are ignored.
                    String argument = args[i].ToLower();
                    switch (argument)
                    {
                        case "/d":
                            {
                                debug = true;
                                Console.WriteLine("Debug aktiv");
                                break;
                            }
                        case "/f":
                            {
                                Console.WriteLine("Parameter /f gefunden");
                                if (i + 1 < args.Length)
                                {
                                    // Advancing i consumes the next argument as the value, so "/f
                                    // a.cfg /d" sets the path to a.cfg and still sees /d. The
                                    // value is taken verbatim, so "/f /d" uses "/d" as the path.
                                    // If a switch is repeated, the last value wins.
                                    i++;
                                    CustomConfigPath = args[i];
                                    Console.WriteLine("Config Dateipfad: " + CustomConfigPath);
                                }
                                else
                                {
                                    // Throwing jumps straight to the catch, so no file is written
                                    // and the exit code becomes 1.
                                    throw new Exception("Nach Parameter /f kommt kein weiterer Parameter");
                                }
                                break;
                            }
                        case "/e":
                            {
                                Console.WriteLine("Parameter /e gefunden");
                                if (i + 1 < args.Length)
                                {
                                    i++;
                                    CustomExportFolder = args[i];
                                    Console.WriteLine("Export Ordner: " + CustomExportFolder);
                                }
                                else
                                {
                                    throw new Exception("Nach Parameter /e kommt kein weiterer Parameter");
                                }
                                break;
                            }
                    }
                }

                if (CustomConfigPath.Length == 0)
                {
                    Console.WriteLine("Kein Config Dateipfad als Parameter übergeben");
                    Console.WriteLine("Standart Config Dateipfad wird benutzt");
                    CustomConfigPath = GALTAFENOutlookConnectorPath;
                    Console.WriteLine("Config Dateipfad: " + CustomConfigPath);
                }

                if (CustomExportFolder.Length == 0)
                {
                    Console.WriteLine("Kein Export Ordner als Parameter übergeben");
                    Console.WriteLine("Standart Export Ordner wird benutzt");
                    CustomExportFolder = PCCCADDIEOrdnerpfad;
                    Console.WriteLine("Export Ordner: " + CustomExportFolder);
                }


                Console.WriteLine("Config wird zusammengestellt");
                // Only the export folder comes from input; the folder name, active index 1 and
                // no-prompt flag are fixed.
                Configuration config = new Configuration();
                config.Folder1 = CustomExportFolder;
                config.Folder1Name = "Standart";
                config.ActiveFolder = 1;
                config.AskWhenSaving = false;


                Console.WriteLine("Config Datei wird geschrieben");
                // File.Create overwrites an existing file but does not create missing directories,
                // which raises an exception and exits with 1. The using block closes the stream
                // even if Serialize throws.
                using (FileStream outStream = File.Create(CustomConfigPath))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(outStream, config);
                }

                Console.WriteLine("Datei wurde erfolgreich geschrieben");


            }
            catch (Exception e)
            {
                Console.WriteLine("============== ERROR ==============");
                Console.WriteLine("Error Type: " + e.GetType().Name);
                Console.WriteLine("Error Text: " + e.Message);
                returnwert = 1;
            }


            // Runs after both success and error, so in debug mode the window waits for a key
            // before exiting.
            if (debug)
            {
                Console.WriteLine("Debug Halt");
                Console.WriteLine("Weiter mit beliebiger Taste");
                Console.ReadKey();
            }

            Environment.Exit(returnwert);
        }
    }
}
