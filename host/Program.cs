// The start: reads typed lines from standard input and prints the screen after each (see README).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        HostSession session = new HostSession();
        session.Start();
        Console.Write(session.Run(string.Empty));
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(session.Run(line));
        }
    }
}
