/*
 * Static recording flag with start, stop, discard and play entry points, called without an
 * instance.
 */
using UnityEngine;


public class ReplayManagerScript{

	private static bool isRercording=false;


	public static void start()
	{
	}

	public static void stop()
	{
	}

	public static void discard()
	{
	}



	public static void play()
	{
	}

}
