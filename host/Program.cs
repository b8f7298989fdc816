// The host: Unity's part and no more. It loads the Title scene from the scene table, then reads commands
// from standard input, one a line, echoes each and carries it out (see Commands).
using System;
using UnityEngine;

namespace Host {
	public static class Program {
		public static int Main(string[] args) {
			SceneTable.Register();
			Engine.LoadScene("Title");
			string line;
			while ((line = Console.ReadLine()) != null) {
				Console.WriteLine("> " + line);
				Commands.Execute(line, Console.Out);
			}
			return 0;
		}
	}
}
