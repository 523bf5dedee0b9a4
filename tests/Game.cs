// Drives the example's host as a person would: typed commands in, what it prints back.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    public const string ToCreator = "click MenuInicio.Play\nwait 0.1\nclick MobimientoEsenas.escenaPerzonalizacion\nwait 0.1";
    public const string Ana = "set MenuPersonalizacion.inputField Ana\nset MenuPersonalizacion.eyes 2\nset MenuPersonalizacion.skin 1\nset MenuPersonalizacion.hairColor 3\nclick MenuPersonalizacion.peloskin 2\nclick MenuPersonalizacion.ropaskin 1";
    public const string ToHouse = ToCreator + "\nclick MenuPersonalizacion.pasaralJuego\nwait 0.2";
    public const string ToHouseAsAna = ToCreator + "\n" + Ana + "\nclick MenuPersonalizacion.pasaralJuego\nwait 0.2";
    public const string PlacePotRight = "press Q\npress D\npress Return\nwait 0.1";
    public const string OpenPot = "hold D\nwait 0.5\nrelease D\npress E";
    public const string Plant = "click MenuPlantasInteraccion.OpcionSeleccionada {0}\nclick MenuPlantasInteraccion.plantar";
    public const string Sleep = "hold A\nwait 1.2\nrelease A\npress E\nclick Bed.dormir\nwait 1.3";
    public const string BackToDoor = "hold A\nwait 0.4\nrelease A";
    public const string ToMap = "hold S\nwait 0.5\nrelease S\npress E\nwait 0.1";

    readonly StringWriter output = new StringWriter();
    public readonly Host Host;
    public readonly string Folder;

    public Game(string folder = null)
    {
        Folder = folder ?? Directory.CreateTempSubdirectory("juego").FullName;
        Application.persistentDataPath = Folder;
        UnityEngine.Random.InitState(3);
        Host = new Host(output);
        Host.Start();
    }

    /// <summary>Runs commands, one a line, and returns what they printed.</summary>
    public string Run(string commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var line in commands.Split('\n')) Host.Execute(line);
        return output.ToString().Substring(from);
    }

    /// <summary>The value that `show` prints for a field path.</summary>
    public string Show(string what)
    {
        var line = Run("show " + what).TrimEnd('\n', '\r');
        return line.Substring(line.IndexOf(" = ") + 3);
    }

    /// <summary>A new game, the house left with that oxygen (8 hours by default), then the first level.</summary>
    public string ToLevel(int oxygen = 288000)
    {
        Run(ToHouse);
        GameManager.instance.oxigen = oxygen; // as grown plants leave it
        return Run(ToMap + "\nclick MapaMenu.goBuildings\nwait 0.1");
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public void Dispose() { try { Directory.Delete(Folder, true); } catch (IOException) { } }
}
