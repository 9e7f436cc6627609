/*
 * Keeps per-level settings in static fields that RELOAD sets from the chapter and level numbers.
 */
using UnityEngine;

public static class Levels {
	
	//Уровень игры, сколько нужно собрать перлов, сколько время, сколько необходимо жизней.
	public static int TIME,TARGET,HEALTH=0;
	
	public static void RELOAD (int CHAPTER, int LEVEL) {
		if(CHAPTER == 1) {
			if (LEVEL == 1 ){ HEALTH = 5; TIME = 99;TARGET=10;}
			if (LEVEL == 2 ){ HEALTH = 5; TIME = 99;TARGET=15;}
			if (LEVEL == 3 ){ HEALTH = 5; TIME = 99;TARGET=16;}
			// Every chapter 1 level above 3 shares these values.
			if (LEVEL > 3 )  { HEALTH = 5; TIME = 99;TARGET=17;}
			}
		// Any level above zero gets the same values in chapters 2 to 5. Other chapters, or level
		// zero or below, leave the fields unchanged.
		if (CHAPTER == 2 && LEVEL > 0) { HEALTH = 5; TIME = 99; TARGET = 18;}
		if (CHAPTER == 3 && LEVEL > 0) { HEALTH = 4; TIME = 99; TARGET = 19;}
		if (CHAPTER == 4 && LEVEL > 0) { HEALTH = 4; TIME = 99; TARGET = 20;}
		if (CHAPTER == 5 && LEVEL > 0) { HEALTH = 3; TIME = 60; TARGET = 17;}
		}
	}
