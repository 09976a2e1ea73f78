/*
 * Fixed integer indices for four named attributes, numbered zero to three.
 */
using UnityEngine;

public static class Att{
	public static int Speed = 0;
	public static int Coat = 1;
	public static int Jump = 2;
	public static int Spike = 3;
}
