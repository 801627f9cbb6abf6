// The start: builds the stand-in scene and plays Unity's part, one typed command a line (see README.md).
using System;
using UnityEngine;

Scene.Build();
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
	Scene.Run(line);
