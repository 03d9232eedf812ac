/*
 * Static word dictionary and array; pass ignores its input and returns false.
 */
using System.Collections.Generic;

public class WordTool {

	public static Dictionary<string,string> dic = new Dictionary<string,string>();
	public static string[] word;

	public static bool pass(string name)
	{
        return false;
	}

}
