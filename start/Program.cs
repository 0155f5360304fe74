/*
 * Registers the scenes, opens MainMenu with one 0.02 s frame, then obeys console commands.
 */
using System;
using UnityEngine;

Escenas.Registrar();
Application.LoadLevel("MainMenu");
Engine.Step(0.02f);
Engine.Run(Console.In);
