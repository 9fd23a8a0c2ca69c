/*
 * Builds spread profiles from a table of profile id, x and y rows, then turns each profile's 100
 * filled steps into per-step increments. Rows are read sorted by profile id and then x. Each row's
 * y fills every step below its x that is still unset, so steps already filled by a smaller x keep
 * their value. A row that throws is skipped with a debug message.
 */
using System;
using System.Data;

namespace Garlevan.Project.Timephasing.Interfaces
{
	public class SafranSpreadProfileInterface
	{
		public static SpreadProfileCollection GetSpreadProfiles(DataTable pSpreadProfiles, PredefinedSpreadProfile.InterpolationMode pProfileInterpolationMode)
		{
			SpreadProfileCollection retVal = new SpreadProfileCollection();

			if (pSpreadProfiles != null)
			{
				// Sorting by x within a profile is what makes each row fill only the gap since the
				// previous x.
				DataView spreadProfiles = new DataView(pSpreadProfiles, null,
				                                       "profile_id,value_x", DataViewRowState.CurrentRows);

				foreach (DataRowView lRowView in spreadProfiles)
				{
					try
					{
						int lProfileId = Convert.ToInt32(lRowView["profile_id"]); //unique identifier for profile

                        string lProfileName = (pProfileInterpolationMode.ToString() + lProfileId);
                        // A positive id gets the mode name followed by the id as its key, such as
                        // Linear3. A zero or negative id uses the bare mode name, so all such rows
                        // share one profile.
                        if (lProfileId <= 0) lProfileName = pProfileInterpolationMode.ToString();

						int lValueX = Convert.ToInt32(lRowView["value_x"]);
						int lValueY = Convert.ToInt32(lRowView["value_y"]);

						PredefinedSpreadProfile lSpreadProfile = null;

						if (retVal.ContainsKey(lProfileName))
						{
							lSpreadProfile = (PredefinedSpreadProfile) retVal[lProfileName];
						}
						else
						{
							lSpreadProfile = new PredefinedSpreadProfile(pProfileInterpolationMode);
							// -1 marks a step that no row has filled yet.
							lSpreadProfile.Steps = new double[100];

							for (int i = 0; i < 100; i++)
								lSpreadProfile.Steps[i] = -1;

							retVal.Add(lProfileName, lSpreadProfile);
						}


						// Example: rows x=30,y=20 and then x=50,y=60 set steps 0-29 to 20 and
						// steps 30-49 to 60. An x above 100 is capped at the array length.
						int lIndex = 0;
						while (lIndex < lValueX && lIndex < 100)
						{
							if (lSpreadProfile.Steps[lIndex] == -1)
							{
								lSpreadProfile.Steps[lIndex] = lValueY;
							}

							lIndex++;
						}
					}
					catch (Exception)
					{
						System.Diagnostics.Debug.Print("Unable to create calendar for '{0}' ({1})", lRowView["curv_id"], lRowView["curv_data"]);
					}
				}
			}
			foreach (PredefinedSpreadProfile lPredefinedSpreadProfile in retVal.Values)
				ConvertToPeriodizedValues(lPredefinedSpreadProfile.Steps);

			
			return retVal;
		}

		/// <summary>
		/// Turns running maxima into increments. A step above every earlier value stores its rise
		/// over the previous maximum, and any other step repeats the last rise. For example,
		/// 20,20,60 becomes 20,20,40.
		/// </summary>
		private static void ConvertToPeriodizedValues(double[] pInput)
		{
			double lMax = 0;
			double lDifference = 0;

			for (int i = 0; i < pInput.Length; i++)
			{
				if (pInput[i] > lMax)
				{
					lDifference = pInput[i] - lMax;
					lMax = pInput[i];
					pInput[i] = lDifference;
				}
				else pInput[i] = lDifference;
			}
		}
	}


}
