/*
 * Supplies CPU, hard-drive and motherboard model names for three config-set keys. The constructor
 * resolves all three once. For each, it reads a cached value under
 * HKLM\Software\Valvinix\Configuration\Hardware. Only when that value is missing or empty does it
 * query WMI through a retriever, time the query with the high-resolution performance counter, log
 * the time and write the result back, so later runs skip WMI. GetConfigurationValue then returns
 * the cached strings, and nested retriever subclasses reduce raw WMI captions to short model
 * names.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Management;
using System.Threading;
using Microsoft.Win32;
using Valvinix.DL2.Tools;
using System.Text.RegularExpressions;


namespace Valvinix.DL2.Management.Tools
{
	public class HardwareConfigSetProvider : ConfigSetProvider
	{
		/// <summary>
		/// Raw performance-counter readings taken around each WMI query.
		/// </summary>
		private long    startTime;
		private long    stopTime;
		/// <summary>
		/// Holds counter ticks per millisecond after the constructor divides the per-second
		/// frequency by 1000.
		/// </summary>
		private long    frequency;

		private string  cpuString;
		private string	hardDriveString;
		private	string	motherBoardString;

		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceFrequency(out long lpPerformanceFrequency);



		public HardwareConfigSetProvider()
		{
			using( RegistryKey configKey = Registry.LocalMachine.CreateSubKey("Software\\Valvinix\\Configuration") )
			{

				
				QueryPerformanceFrequency(out this.frequency);
				// Integer division. For example, 3,579,545 counts per second becomes 3579 per ms,
				// so a counter difference of 7158 is logged as 2 ms.
				this.frequency = this.frequency/1000;

				// Gives {"Hardware", "CPU"}: the subkey to open and the value name inside it.
				string[] splits = SplitConfigSetKey("Hardware\\CPU");

				// CreateSubKey opens the subkey, creating it if needed, with write access so the
				// value can be stored below.
				using( RegistryKey rk = configKey.CreateSubKey( splits[0] ) )
				{
					string val = rk.GetValue( splits[1] ) as string;

					// An empty string counts as missing and triggers a WMI lookup.
					if (val == null || val == "")
					{
						try
						{
							HardwareConfigSetProvider.QueryPerformanceCounter(out this.startTime);
							// The constructor blocks here until the retriever finishes, which can
							// take about 78 s when WMI never answers.
							val = new CpuPropertyRetriever("Win32_Processor","Caption").RetrievedValue;
							HardwareConfigSetProvider.QueryPerformanceCounter(out this.stopTime);

							long retrievalTimeInMilliseconds = (this.stopTime - this.startTime) / this.frequency;

							string timeMessage = String.Format("HardwareConfigSetProvider: getting CPU type, time required {0}ms", retrievalTimeInMilliseconds);
							MemoryLogger.LogWriteError( timeMessage );
						
						}
						catch(Exception e)
						{
							MemoryLogger.LogWriteError("HardwareConfigSetProvider:  caught exception trying to get WMI cpu info" );
							MemoryLogger.LogWriteException(e);
						}
						// A retriever that never found a match returns "Unavailable". That string
						// is not empty, so once stored it is served on later runs without querying
						// WMI again.
						rk.SetValue(splits[1], val );
					}

					this.cpuString = val;
				}


				string[] hdSplits = SplitConfigSetKey("Hardware\\HardDrive");

				using( RegistryKey rk = configKey.CreateSubKey( hdSplits[0] ) )
				{

					string val = rk.GetValue( hdSplits[1] ) as string;

					if (val == null || val == "")
					{

						try
						{
							HardwareConfigSetProvider.QueryPerformanceCounter(out this.startTime);
							val = new HardDrivePropertyRetriever("Win32_DiskDrive","Caption").RetrievedValue;
							HardwareConfigSetProvider.QueryPerformanceCounter(out this.stopTime);

							long retrievalTimeInMilliseconds = (this.stopTime - this.startTime) / this.frequency;

							string timeMessage = String.Format("HardwareConfigSetProvider: getting disk drive type, time required {0}ms", retrievalTimeInMilliseconds);
							MemoryLogger.LogWriteError( timeMessage );
						
						}
						catch(Exception e)
						{
							MemoryLogger.LogWriteError("HardwareConfigSetProvider:  caught exception trying to get WMI disk drive info" );
							MemoryLogger.LogWriteException(e);
						}


						rk.SetValue(hdSplits[1], val );
					}


					this.hardDriveString = val;	
				}




				string[] mbSplits = SplitConfigSetKey("Hardware\\Motherboard");

				using( RegistryKey rk = configKey.CreateSubKey( mbSplits[0] ) )
				{

					string val = rk.GetValue( mbSplits[1] ) as string;

					if (val == null || val == "")
					{
						try
						{
							HardwareConfigSetProvider.QueryPerformanceCounter(out this.startTime);
							val = new WmiPropertyRetriever("Win32_BaseBoard","Product").RetrievedValue;
							HardwareConfigSetProvider.QueryPerformanceCounter(out this.stopTime);

							long retrievalTimeInMilliseconds = (this.stopTime - this.startTime) / this.frequency;

							string timeMessage = String.Format("HardwareConfigSetProvider: getting motherboard type, time required {0}ms", retrievalTimeInMilliseconds);
							MemoryLogger.LogWriteError( timeMessage );
						
						}
						catch(Exception e)
						{
							MemoryLogger.LogWriteError("HardwareConfigSetProvider:  caught exception trying to get WMI motherboard info" );
							MemoryLogger.LogWriteException(e);
						}

						rk.SetValue(mbSplits[1], val );
					}

					this.motherBoardString = val;
				}



			}//end of using
		}//end of constructor


		/// <summary>
		/// Exact, case-sensitive match against the three keys; any other key returns null.
		/// </summary>
		public string GetConfigurationValue( string configSetKey )
		{
			if (configSetKey == "Hardware\\CPU")
			{
				return(this.cpuString);
			}
			else if (configSetKey == "Hardware\\HardDrive")
			{
				return(this.hardDriveString);
			}
			else if (configSetKey == "Hardware\\Motherboard")
			{
				return(this.motherBoardString);
			}

			return(null);
		}

		/// <summary>
		/// Builds a new list on each call; the keys must stay in step with those matched in
		/// GetConfigurationValue.
		/// </summary>
		public ArrayList GetSupportedConfigSetKeys()
		{
			return ( new ArrayList(){"Hardware\\CPU", "Hardware\\HardDrive", "Hardware\\Motherboard"});
		}//end of method GetSupportedConfigSetKeys

		/// <summary>
		/// Splits at the last backslash, so "A\\B\\C" gives "A\\B" and "C". A key without a
		/// backslash makes Substring(0, -1) throw ArgumentOutOfRangeException.
		/// </summary>
		private static string[] SplitConfigSetKey(string configSetKey)
		{
			int splitPoint = configSetKey.LastIndexOf("\\");
		
			string[] splits = new string[]{  configSetKey.Substring(0,splitPoint), configSetKey.Substring(splitPoint + 1)   };

			return (splits);
		}//end of method SplitConfigSetKey




		/// <summary>
		/// The constructor runs the whole lookup synchronously. RetrievedValue stays "Unavailable"
		/// until some WMI instance supplies a matching string property.
		/// </summary>
		public class WmiPropertyRetriever
		{
			string propertyName;
			string className;

			/// <summary>
			/// Sentinel checked by Completed; a Translate result equal to "Unavailable" would also
			/// read as not completed.
			/// </summary>
			string retrievedValue = "Unavailable";
		
			public WmiPropertyRetriever ( string classNameToUse, string propertyNameToUse )
			{
				this.className = classNameToUse;
				this.propertyName = propertyNameToUse;

                RetrieveValue();
            }

            private bool Completed
            {
                get
                {
                    return !(this.retrievedValue.CompareTo("Unavailable") == 0);
                }
            }

            /// <summary>
            /// Called by the ManagementOperationObserver for each instance returned. The named
            /// property is taken only if it is a string that does not contain "Config" (a
            /// case-sensitive check). The first instance that sets the value wins, because later
            /// calls return early once Completed is true.
            /// </summary>
            private void FoundObject(object sender, ObjectReadyEventArgs obj)
            {
                if (this.Completed)
                {
                    return;
                }

                ManagementBaseObject mbo = obj.NewObject;

                foreach (PropertyData property in mbo.Properties)
                {
                    String strValue = property.Value as String;

                    if ((strValue != null) && (property.Name.CompareTo(this.propertyName) == 0) && (!(strValue.Contains("Config"))))
                    {
                        this.retrievedValue = Translate(strValue); ;
                    }
                }
            }

            /// <summary>
            /// The default translation only trims surrounding whitespace.
            /// </summary>
            protected virtual string Translate(string storedValue)
            {
                return storedValue.Trim();
            }

            /// <summary>
            /// Each WMI enumeration is followed by 40 sleeps of 50 ms, so a new query starts every
            /// 2 s. The loop stops once a value arrives or the 40th query has been issued; after
            /// that query only one 50 ms sleep runs, about 39 × 2 s + 50 ms ≈ 78 s in all. If
            /// creating or starting a query throws, the sleep is skipped and sleepUnit stays 0, so
            /// the next query starts at once and counts as another attempt.
            /// </summary>
            private void RetrieveValue()
            {
                int sleepUnit = 0;
                int attempts = 0;

                while (!this.Completed && attempts < 40)
                {
                    try
                    {
                        if (sleepUnit == 0)
                        {
                            attempts++;
                            string x = string.Format("WMIPropertryRetriever:  creating new process class {0}", className);
                            MemoryLogger.LogWriteError(x);

                            using (ManagementClass mc = new ManagementClass(this.className))
                            {
                                x = string.Format("WMIPropertryRetriever:  successfully created new process class {0}", className);
                                MemoryLogger.LogWriteError(x);

                                mc.Options.UseAmendedQualifiers = true;

                                ManagementOperationObserver mgr = new ManagementOperationObserver();
                                mgr.ObjectReady += new ObjectReadyEventHandler(this.FoundObject);

                                // GetInstances is asynchronous, and results reach FoundObject
                                // through the observer while this thread polls Completed.
                                mc.GetInstances(mgr);
                            }
                        }

                        Thread.Sleep(50);
                        sleepUnit++;

                        if (sleepUnit >= 40)
                        {
                            sleepUnit = 0;
                        }
                    }
                    catch (Exception e)
                    {
                        e.Equals(null);
                    }
                }
            }

            public string RetrievedValue
            {
                get { return retrievedValue; }
            }
        }//end of inner class definition


	   /// <summary>
	   /// Overrides Translate to cut a disk caption down to a model name. The base Trim is not
	   /// applied, so a leading space yields an empty first word.
	   /// </summary>
	   public class HardDrivePropertyRetriever : WmiPropertyRetriever 
	   {
	      public HardDrivePropertyRetriever ( string classNameToUse, string propertyNameToUse  )
       : base(classNameToUse, propertyNameToUse)
	      {
	      }


		   protected override string Translate(string storedValue)
		   {
			   // Splitting a string always gives at least one element, so the Length > 0 branch is
			   // always taken.
			   string[] strs = storedValue.Split( new Char[] {' '} );

			   if (strs.Length > 0)
			   {
				   if (strs.Length > 1)
				   {
					   // When the caption has a word exactly equal to "SanDisk", the word after it
					   // is returned, e.g. "SanDisk SDSSDX120 ATA Device" gives "SDSSDX120". If
					   // "SanDisk" appears only inside another word, "SanDisk" itself is returned.
					   if( storedValue.Contains("SanDisk") )
					   {
						   storedValue = "SanDisk";

						   int index = 0;

						   foreach (String str in strs)
						   {
							   if (str.CompareTo("SanDisk") == 0)
							   {
								   storedValue = strs[index + 1];
								   break;
							   }

							   index++;
						   }
								
						   return storedValue;
					   }

					   // This caption is split by a space inside the model name, so the two words
					   // are joined back together.
					   if(  strs[0].CompareTo("ST332062") == 0 &&
						   strs[1].CompareTo("0AS") == 0 )
					   {
						   return("ST3320620AS");
					   }
					   else if( strs[1].Contains("ST3"))
					   {
						   return(strs[1]) ;
					   }
				   }
				   
				   return strs[0];
			   }
			   else
			   {
				   return storedValue;
			   }
		   }//end of method Translate
	   }//end of nested class definition



       /// <summary>
       /// Overrides Translate to map a WMI processor caption to a short CPU name.
       /// </summary>
       public class CpuPropertyRetriever : WmiPropertyRetriever
       {
           public CpuPropertyRetriever(string classNameToUse, string propertyNameToUse)
               : base(classNameToUse, propertyNameToUse)
           {
           }

           protected override string Translate(string storedValue)
           {
               MemoryLogger.LogWriteError("CPU string returned by WMI:  " + storedValue);
               RegexOptions options = RegexOptions.IgnoreCase;
               // Matches the generic "Intel64 Family n Model n Stepping n" caption, ignoring case.
               // Only then is a more specific name looked up; every other caption yields "Intel".
               string pattern = @"Intel64\s+Family\s+(?<familyNumber>\d+)\s+Model\s+(?<modelNumber>\d+)\s+Stepping\s+(?<steppingNumber>\d+)";
               Regex r = new Regex(pattern, options);
               Match m = r.Match(storedValue);

               if (m.Success)
               {
                   string x = m.ToString();
                   string y = string.Format("CpuPropertyRetriever:  unknown processorId found ->  {0}", x);
                   MemoryLogger.LogWriteError(y);

                   // Reads the processor name of CPU 0 from the registry. "Intel" is returned as
                   // the default when the value is absent, and null when the key itself is absent.
                   Object regValue =
                       Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString", "Intel");

                   if (regValue != null)
                   {
                       string valueStr = regValue.ToString();

                       // Takes the third space-separated word. For example, "Intel(R) Core(TM)
                       // i7-2600 CPU @ 3.40GHz" gives "i7-2600"; fewer than four words gives
                       // "Intel".
                       int start = valueStr.IndexOf(" ");

                       if (start != -1)
                       {
                           start = valueStr.IndexOf(" ", start + 1);

                           if (start != -1)
                           {
                               int end = valueStr.IndexOf(" ", start + 1);

                               if (end != -1)
                               {
                                   string ret = valueStr.Substring(start + 1, end - start - 1);
                                   y = string.Format("CpuPropertyRetriever:  registry search found cpu:  {0}", ret);
                                   return ret;
                               }
                               else
                               {
                                   return "Intel";
                               }
                           }
                           else
                           {
                               return "Intel";
                           }
                       }
                       else
                       {
                           return "Intel";
                       }
                   }
                   else
                   {
                       return "Intel";
                   }
               }
               else
               {
                   return "Intel";
               }

           }
       }//end of nested class definition 
	}//end of parent class definition
}//end of namespace definition
