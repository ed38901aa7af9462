/*
 * Prints a hardware and system report to the console. It uses WMI queries for the operating
 * system, processors, video controllers and memory modules, Windows Forms for battery state and
 * screen size, and DriveInfo for disks. Every section is printed inside the loop over operating
 * system instances. The program then waits for input.
 */
using System;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace ComputeInformation
{
    class Program
    {
        static void Main(string[] args)
        {

            // Creating a searcher does not run its query; each query runs when Get() is called
            // inside the report loop.
            ManagementObjectSearcher PhysicalMemory = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PhysicalMemory");
            ManagementObjectSearcher VideoController = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_VideoController");
            ManagementObjectSearcher Processor = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_Processor");
            ManagementObjectSearcher OperatingSystem = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_OperatingSystem");

            ManagementObjectSearcher myOperativeSystemObject = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
            // The whole report, including the final Console.Read, is printed once for each
            // instance this query returns.
            foreach (ManagementObject obj in myOperativeSystemObject.Get())
            {
                Console.WriteLine("Main Information");
                if (obj["Caption"] != null)
                {
                    Console.WriteLine(" » OS: " + obj["Caption"].ToString() + "/" + Environment.OSVersion);
                    Console.WriteLine(" » Build Number: " + obj["BuildNumber"]);
                }

                if (obj["OSArchitecture"] != null)
                {
                    Console.WriteLine(" » Operating System Bit:  " + obj["OSArchitecture"].ToString());
                }
                foreach (ManagementObject processor in Processor.Get())
                {
                    Console.WriteLine(" » Processor: " + processor["Name"]);
                    // ProcessorCount is the logical processor count of the machine, so the same
                    // number is repeated under every processor entry.
                    Console.WriteLine(" » Cores: " + Environment.ProcessorCount);
                }
                foreach (ManagementObject videoCard in VideoController.Get())

                {
                    // The concatenation forms the format string " » VideoCards: {0}", and the
                    // caption fills the placeholder.
                    Console.WriteLine(" » VideoCards: " + "{0}", videoCard["Caption"]);
                }

                string BatteryStatus = SystemInformation.PowerStatus.BatteryChargeStatus.ToString();
                string BatteryLife = SystemInformation.PowerStatus.BatteryLifePercent.ToString();
               
                // BatteryLifePercent is a fraction from 0 to 1, and its text form follows the
                // current culture, so the percentage is taken from the number.
                string BatteryPercen = (SystemInformation.PowerStatus.BatteryLifePercent * 100).ToString();

                Console.WriteLine("");
                Console.WriteLine("Battery:");
                // The check compares the enum's name as text, so a machine without a battery shows
                // "Unknown" instead of NoSystemBattery.
                if (BatteryStatus == "NoSystemBattery")
                {

                        
                    Console.WriteLine(" » BatteryStatus : " + "Unknown");
                    
                    
                }
                else
                {
                    Console.WriteLine(" » BatteryStatus : " + BatteryStatus);
                }
                // This is the raw fraction, for example 0.85, while the next line prints the same
                // value scaled, for example 85.
                Console.WriteLine(" » BatteryLife: " + BatteryLife);
                Console.WriteLine(" » BatteryPercen: " + BatteryPercen);
                    Console.WriteLine("");

                    Console.WriteLine("");
                    Console.Write("Other Information");
                    Console.WriteLine("\n » Size monitor: " + ScreenResolution());


                    foreach (ManagementObject memory in PhysicalMemory.Get())
                    {

                        // Capacity is in bytes and is divided by 1024 three times, then rounded to
                        // two places; 8589934592 bytes prints as 8.
                        Console.WriteLine(" » PhysicalMemory: {0} ; Capacity: {1} Gb; Speed: {2} ",
                                      memory["BankLabel"], Math.Round((Convert.ToDouble(memory["Capacity"])) / 1024 / 1024 / 1024, 2), memory["Speed"]);
                    }
                    Console.WriteLine("\nDisks");
                    try
                    {
                        // DriveFormat and TotalSize throw on drives that are not ready, such as an
                        // empty optical drive. The error is printed and the listing goes on.
                        DriveInfo[] drives = DriveInfo.GetDrives();
                        foreach (DriveInfo drive in drives)
                        {
                            try
                            {
                                Console.WriteLine(" » Name disk: " + drive.Name);
                                Console.WriteLine(" » File systems: " + drive.DriveFormat);


                                // Both sizes use long integer division, so the fraction is
                                // dropped: 500107862016 bytes prints as 465 Gb, not 465.76.
                                Console.WriteLine(" » Size disk: " + (drive.TotalSize / (1024 * 1024 * 1024)) + " Gb");
                                Console.WriteLine(" » Free on disk: " + drive.AvailableFreeSpace / (1024 * 1024 * 1024) + " Gb");
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(" » " + e.Message);
                            }
                            Console.WriteLine("");
                        }
                    }
                    catch
                    {

                    }


                    // Blocks until a key is read, so the console window stays open after the
                    // report.
                    Console.Read();

                }

            }
          

            /// <summary>
            /// Returns the primary screen's bounds in pixels as "width x height", for example "1920
            /// x 1080".
            /// </summary>
            private static string ScreenResolution()
            {
                Size sizeResolution = Screen.PrimaryScreen.Bounds.Size;
                return sizeResolution.Width + " x " + sizeResolution.Height;

            }  
        }
    }
