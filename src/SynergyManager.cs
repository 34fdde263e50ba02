using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives bonus multipliers between floors and bases from stored per-pair percentages, for ids 1
/// to 10 on each side.
/// </summary>
public class SynergyManager : MonoBehaviour {
	
	public Helper2 helper;
	
	public Dictionary<int,Dictionary<int,float>> allSynergy_floor = new Dictionary<int,Dictionary<int,float>>();	// floor num, building num, value
	public Dictionary<int,float> synergySum_of_floor_from_basements = new Dictionary<int,float>();	// floor num, value
	
	public Dictionary<int,Dictionary<int,float>> allSynergy_basement = new Dictionary<int,Dictionary<int,float>>();	// base num, floor num, value
	public Dictionary<int,float> synergySum_of_basement_from_floors = new Dictionary<int,float>();	// base num, value
	
	public void Start () {
		
		// Each fill must run before its calculate step, because the calculate methods index the
		// dictionaries by id and would throw on a missing key.
		fillSynergy_floorFromBasement();
		calculateAllSynergyValues_floorFromBasement();
		
		fillSynergy_basementFromFloor();
		calculateAllSynergyValues_basementFromFloor();
	}
	
	public void fillSynergy_floorFromBasement_single(int floor){
		Dictionary<int,float> all_synergy = new Dictionary<int,float>();
		for(int i=1; i<=10; i++){
			float value = PlayerPrefs.GetFloat("rev_synergy_of_floor_"+floor+"_from_basement_"+i,0);
			// Pairs with a stored value of zero or less are left out, so an empty inner dictionary
			// means no base influences this floor.
			if(value>0){
				all_synergy.Add(i,value);
			}
		}
		// Replaces the whole entry for this floor, so a rebuilt floor drops pairs whose value has
		// gone back to zero.
		allSynergy_floor[floor]=all_synergy;
	}
	
	public void fillSynergy_floorFromBasement(){
		
		for(int i=1; i<=10; i++){
			Dictionary<int,float> all_synergy = new Dictionary<int,float>();
			for(int j=1; j<=10; j++){
				float value = PlayerPrefs.GetFloat("rev_synergy_of_floor_"+i+"_from_basement_"+j,0);
				if(value>0){
					all_synergy.Add(j,value);
				}
			}
			allSynergy_floor[i]=all_synergy;
		}
	}
	
	// calculate the synergy values of the floors
	void calculateAllSynergyValues_floorFromBasement(){
		for(int i=1; i<=10; i++){
			calculateSynergyValue_floorFromBasement(i);
		}
	}
	/// <summary>
	/// The basement argument is not used; every floor is recomputed, then the tower income is
	/// flagged for refresh.
	/// </summary>
	public void recalculateAllSynergyValues_floorFromBasement(int basement){
		for(int i=1; i<=10; i++){
			calculateSynergyValue_floorFromBasement(i);
		}
		helper.updateTowerIncome = true;
	}
	void calculateSynergyValue_floorFromBasement(int floor){
		Dictionary<int,float> synergies = allSynergy_floor[floor];	// get all influences of basements on a floor
		// The product starts at 1 and each base contributes level times percentage, e.g. level 4
		// at 0.5 and level 2 at 1.5 give 2 * 3 = 6.
		float synergyValue_sum = 1f;
		foreach(KeyValuePair<int,float> entry in synergies){
			if(entry.Value>0){
				// entry.Key is the basement number
				// get the level of this basement
				float basement_level = PlayerPrefs.GetFloat("rev_basement_"+entry.Key+"_level", 0);
				// now multiply the "percentage value" with the level of the basement
				float synergyValue_percentage = basement_level * entry.Value;
				
				synergyValue_sum *= synergyValue_percentage;
			}
		}
		// A product of exactly 1 is treated as no synergy, which covers the empty case but also a
		// real product that happens to equal 1.
		if(synergyValue_sum == 1){
			synergyValue_sum = 0;
		}
		// Positive results are written; a zero result, such as a base at level 0, resets any
		// previous sum for that floor to zero.
		if(synergyValue_sum>0){
			synergySum_of_floor_from_basements[floor] = synergyValue_sum;
		} else if(synergySum_of_floor_from_basements.ContainsKey(floor)){
			synergySum_of_floor_from_basements[floor] = 0;
		}
	}
	
	
	
	// floors
	// base num, floor num, value
	public void fillSynergy_basementFromFloor_single(int basement){
		Dictionary<int,float> all_synergy = new Dictionary<int,float>();
		for(int i=1; i<=10; i++){
			float value = PlayerPrefs.GetFloat("rev_synergy_of_basement_"+basement+"_from_floor_"+i,0);
			if(value>0){
				all_synergy.Add(i,value);
			}
		}
		allSynergy_basement[basement]=all_synergy;
	}
	public void fillSynergy_basementFromFloor(){
		
		for(int i=1; i<=10; i++){
			Dictionary<int,float> all_synergy = new Dictionary<int,float>();
			for(int j=1; j<=10; j++){
				float value = PlayerPrefs.GetFloat("rev_synergy_of_basement_"+i+"_from_floor_"+j,0);
				if(value>0){
					all_synergy.Add(j,value);
				}
			}
			allSynergy_basement[i]=all_synergy;
		}
	}
	
	// calculate the synergy values of the basements
	void calculateAllSynergyValues_basementFromFloor(){
		for(int i=1; i<=10; i++){
			calculateSynergyValue_basementFromFloor(i);
		}
	}
	/// <summary>
	/// The floor argument is not used; every base is recomputed, then base income is flagged for
	/// refresh.
	/// </summary>
	public void recalculateAllSynergyValues_basementFromFloor(int floor){
		for(int i=1; i<=10; i++){
			calculateSynergyValue_basementFromFloor(i);
		}
		helper.updateBasementIncome = true;
	}
	void calculateSynergyValue_basementFromFloor(int basement){
		Dictionary<int,float> synergies = allSynergy_basement[basement];	// get all influences of floors on a basement
		float synergyValue_sum = 1f;
		foreach(KeyValuePair<int,float> entry in synergies){
			if(entry.Value>0){
				// entry.Key is the floor number
				// get the level of this floor
				float floor_level = PlayerPrefs.GetFloat("rev_level_"+entry.Key+"_level", 0);
				// now multiply the "percentage value" with the level of the floor
				float synergyValue_percentage = floor_level * entry.Value;
				
				synergyValue_sum *= synergyValue_percentage;
			}
		}
		if(synergyValue_sum == 1){
			synergyValue_sum = 0;
		}
		if(synergyValue_sum>0){
			synergySum_of_basement_from_floors[basement] = synergyValue_sum;
		} else if(synergySum_of_basement_from_floors.ContainsKey(basement)){
			synergySum_of_basement_from_floors[basement] = 0;
		}
	}
}
