using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;
 
public partial class GameManager : MonoBehaviour 
{
	IEnumerator Start(){

		if(canSpawnMoneyBags && money!=9999999000){
			// Cleared first so the drop runs at most once while the flag stays false.
			canSpawnMoneyBags=false;

			if (PreviewLabs.PlayerPrefs.HasKey("SaveDateTime")) {
				saveDateTime = PreviewLabs.PlayerPrefs.GetString("SaveDateTime");

				System.DateTime lastSessionsDateTime = System.DateTime.Parse(saveDateTime);
				System.DateTime currentDateTime = System.DateTime.Now;

				int timeElapsedSinceLastSession = 0;
				int prisonerIterationStart = 0;
				int preisonerIterationEnd = 0;

				Debug.Log("Last time is " + lastSessionsDateTime + " and current time is " + currentDateTime);
				// The pause comes after reading the save time but before the current time is used,
				// so those 3 seconds are not counted.
				yield return new WaitForSeconds(3f);


				// Any change of calendar year counts as 100000 minutes, so it always lands in the
				// 6-hour tier, even from Dec 31 23:59 to Jan 1 00:01.
				if(currentDateTime.Year>lastSessionsDateTime.Year){timeElapsedSinceLastSession = 100000;}
				else if(currentDateTime.DayOfYear>lastSessionsDateTime.DayOfYear+1){timeElapsedSinceLastSession = (currentDateTime.DayOfYear - lastSessionsDateTime.DayOfYear - 1)*1440 + (23-lastSessionsDateTime.Hour)*60 + (59-lastSessionsDateTime.Minute) + (currentDateTime.Hour)*60 + currentDateTime.Minute;}
				else if(currentDateTime.DayOfYear==lastSessionsDateTime.DayOfYear+1){timeElapsedSinceLastSession = (23-lastSessionsDateTime.Hour)*60 + (59-lastSessionsDateTime.Minute) + (currentDateTime.Hour)*60 + currentDateTime.Minute;}
				else{timeElapsedSinceLastSession = ((currentDateTime.Hour)*60+currentDateTime.Minute)-((lastSessionsDateTime.Hour)*60+lastSessionsDateTime.Minute);}

				Debug.Log(timeElapsedSinceLastSession + " minutes since last session.");

				if(timeElapsedSinceLastSession>=6*60){ // at least 6 hours
					Debug.Log("At least 6 hours have passed...");
					prisonerIterationStart = 0;
					preisonerIterationEnd = 3;
				}
				else if(timeElapsedSinceLastSession>=1*60){ // at least 1 hours
					Debug.Log("At least 1 hours have passed...");
					prisonerIterationStart = 0;	
					preisonerIterationEnd = 2;

				}
				else if(timeElapsedSinceLastSession>=15){ 
					Debug.Log("At least 15 minutes have passed...");
					prisonerIterationStart = 0;	
					preisonerIterationEnd = 1;				
				}
				else{
					Debug.Log("Less than 15 minutes have passed...");
				}





				if(preisonerIterationEnd>0 && prisonerList.Count>0){
					for(int w=0; w<prisonerList.Count; w++){
						if(prisonerList[w].haveRoutine && prisonerList[w].usingRoutine){

							// Unity's integer Random.Range excludes its upper bound, hence the +1:
							// with end 3 each inmate drops 0 to 3 bags, and 0 means none.
							int numOfMoneyBagsToSpawn = Random.Range(prisonerIterationStart, preisonerIterationEnd+1);
							if(numOfMoneyBagsToSpawn>0){

								for(int i=0; i<numOfMoneyBagsToSpawn; i++){
									// Bag i of the workbench pool is used for the i-th bag, so
									// each pool needs at least as many entries as the highest
									// tier, which is 3.
									if(prisonerList[w].workBenchScript.moneyBagPool[i].position.x>-2400){ // Just a safeguard
										prisonerList[w].workBenchScript.moneyBagPool[i].position = new Vector3(prisonerList[w].workBench.position.x,prisonerList[w].workBench.position.y-10,-40);
										prisonerList[w].workBenchScript.moneyBagScriptPool[i].PopOut((int)(Mathf.Round(prisonerList[w].workBenchScript.licensePlateValue*(prisonerList[w].maxStrength/500))*15*Random.Range(5,25)));

									}
								}
							}
						}
					}
				}


			}


		}
	}


					}
