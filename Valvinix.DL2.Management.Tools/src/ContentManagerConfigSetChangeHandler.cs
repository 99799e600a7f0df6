/*
 * Turns the config-set key Menu\VerifyContentThumbnails into a one-shot trigger for ContentManager
 * thumbnail verification. The constructor registers this object with the config set manager for
 * notifications on the keys from GetConfigSetKeysToWatch. When Notify sees the key set to On, it
 * runs the verification and then writes Off back, so the next On starts it again.
 */
using System;
using System.Collections;

namespace Valvinix.DL2.Management.Tools
{
	using Valvinix.DL2.Tools;
		
	public class ContentManagerConfigSetChangeHandler : MarshalByRefObject, ConfigSetChangeNotificationClient
	{
		/* PRIVATE */
		private readonly ContentManager contentManager = null;
		private readonly ConfigSetManager configSetManager = null;
		/*******/
		
		public ContentManagerConfigSetChangeHandler(ContentManager contentManager)
		{
			try
			{
				this.contentManager     = contentManager;
				this.configSetManager   = ConfigSetManagerClient.GetConfigSetManager();
				this.configSetManager.RegisterConfigSetChangeNotificationClient(this);
			}
			catch(Exception e)
			{
				MemoryLogger.LogWriteException(e);
			}
		}

		public void Notify(String configSetKey, String configSetValue)
		{
			try
			{
				if (configSetManager == null)
				{
					MemoryLogger.LogWriteError("configSetManager is null");
					return;
				}
			
				if ( 
					(configSetKey   == "Menu\\VerifyContentThumbnails") && 
					(configSetValue == "On") 
					)
				{
					contentManager.VerifyContentThumbnails();

					// Writing Off does not start the work again, because a notification carrying
					// Off fails the test above.
					configSetManager.SetValue("Menu\\VerifyContentThumbnails", "Off");
				}
			}
			catch(Exception e)
			{
				MemoryLogger.LogWriteException(e);
			}
		}
		
		public System.Collections.ArrayList GetConfigSetKeysToWatch()
		{
			return
				new System.Collections.ArrayList(1)
				{
					"Menu\\VerifyContentThumbnails"
				};
		}
	}
}
