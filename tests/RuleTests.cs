// The rules, branches and error paths that the jobs rest on, related cases grouped.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// A type-0 plant put in before bed finishes growing over the sleep's 360 second jump. The pot
    /// counts about 364 seconds, its water drops from 3 to 2 and the HUD shows the plant's oxygen.
    /// </summary>
    [Fact]
    public void APotPlacedBeforeSleepingGrowsThroughTheNight()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\n" + Game.PlacePotRight + "\n" + Game.OpenPot + "\n" + string.Format(Game.Plant, 0) + "\nwait 1");
        game.Run(Game.Sleep);
        var pot = Game.Find<Macetas>();
        Assert.True(pot.grown);
        Assert.InRange(pot.owntime, 362, 366);
        Assert.Equal(2, pot.weettime);
        Assert.Equal("160", game.Show("MenuManager.oxigenint"));
    }

    [Fact]
    public void TheClockShowsMinutesAndSecondsOfA1380SecondDay()
    {
        using var game = new Game();
        game.Run(Game.ToHouse);
        var menu = Game.Find<MenuManager>();
        // Calls the HUD formatting directly. 2 × 1380 + 125 is two full days plus 125 seconds,
        // which reads day 02 and clock 02:05, and oxygen 7 is padded to 007.
        menu.gettime(2 * 1380 + 125);
        menu.getOxi(7);
        Assert.Equal(("02:05", "02", "007"), (menu.timeint.text, menu.daysint.text, menu.oxigenint.text));
    }

    [Fact]
    public void SeedTypesFollowTheirProbabilities()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\n" + Game.ToMap + "\nclick MapaMenu.goBuildings");
        // One engine step loads the level so that ControladorGeneracion can be found before the
        // seeds are drawn.
        EngineHost.Step();
        var generacion = Game.Find<ControladorGeneracion>();
        const BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
        // The private weights are replaced by reflection so that only types 1 and 3 have weight,
        // 30 and 70 out of 100.
        typeof(ControladorGeneracion).GetField("probabilidadesPorTipo", hidden).SetValue(generacion, new List<int> { 0, 30, 0, 70, 0, 0, 0, 0, 0 });
        game.Run("wait 0.02");
        Assert.All(Object.FindObjectsOfType<DeteccionObjetos2DPlataformero>(), s => Assert.Contains(s.type, new[] { 1, 3 }));
        var draw = typeof(ControladorGeneracion).GetMethod("ObtenerTipoPorProbabilidad", hidden);
        // 2000 draws from the private picker put type 1 near 600, which is 30%. The range of 500
        // to 700 leaves room for random spread.
        var types = Enumerable.Range(0, 2000).Select(_ => (int)draw.Invoke(generacion, null)).ToList();
        Assert.All(types, t => Assert.Contains(t, new[] { 1, 3 }));
        Assert.InRange(types.Count(t => t == 1), 500, 700);
    }

    [Fact]
    public void WaterLastsThreeHoursThenThePlantDiesAndTakesItsOxygenBack()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\n" + Game.PlacePotRight + "\n" + Game.OpenPot + "\n" + string.Format(Game.Plant, 4) + "\nwait 61");
        var pot = Game.Find<Macetas>();
        var gm = GameManager.instance;
        int time = gm.time;
        // pasarTiempo jumps the clock one hour. The 1.1 second wait lets the pot react, and the
        // running clock adds its one extra second.
        gm.pasarTiempo(3600);
        game.Run("wait 1.1");
        Assert.Equal(time + 3601, gm.time); // the clock runs on
        // One hour takes the water from 3 to 2, marks the pot dry and swaps in the dry sprite.
        Assert.Equal((2, false), (pot.weettime, pot.weet));
        Assert.Equal("potPlantedDry", pot.GetComponent<SpriteRenderer>().sprite.name);
        game.Run("press E\nclick MenuPlantasInteraccion.mojar");
        Assert.Equal((3, true), (pot.weettime, pot.weet));
        // After watering back to 3, two more hours leave the plant alive. The third kills it, and
        // the 40 oxygen and 5 intelligence it gave go back to 0.
        for (int hour = 0; hour < 2; hour++) { gm.pasarTiempo(3600); game.Run("wait 0.02"); }
        Assert.True(pot.alive);
        gm.pasarTiempo(3600);
        game.Run("wait 0.02");
        Assert.False(pot.alive || pot.grown);
        Assert.Equal(0, gm.oxigen);
        Assert.Equal(0, gm.inteligent);
    }

    [Fact]
    public void RemovingAGrownPlantTakesItsOxygenAndRemovingThePotDestroysIt()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\n" + Game.PlacePotRight + "\n" + Game.OpenPot + "\n" + string.Format(Game.Plant, 4) + "\nwait 61");
        var pot = Game.Find<Macetas>();
        game.Run("press E\nclick MenuPlantasInteraccion.desplant");
        // Removing the grown type-4 plant empties the pot, takes its oxygen back and hides the
        // plant sprite.
        Assert.Equal((0, false, 0), (pot.planted, pot.alive, GameManager.instance.oxigen));
        Assert.False(pot.skinplanta.typesPlants[4].GetComponent<SpriteRenderer>().enabled);
        // quitarMaceta then destroys the pot itself and leaves the game unpaused.
        game.Run("press E\nclick MenuPlantasInteraccion.quitarMaceta\nwait 0.02");
        Assert.Null(Game.Find<Macetas>());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlantingWithNoneOfThatTypeDoesNothing()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\n" + Game.PlacePotRight + "\n" + Game.OpenPot);
        // With the type-7 stock set to 0, plantar does nothing: the pot stays empty and the menu
        // stays open with time paused.
        Game.Find<Jugador>().plantas[7] = 0;
        game.Run("click MenuPlantasInteraccion.OpcionSeleccionada 7\nclick MenuPlantasInteraccion.plantar\nwait 0.1");
        Assert.Equal(0, Game.Find<Macetas>().planted);
        Assert.Equal("0", game.Show("MenuPlantasInteraccion.num"));
        Assert.StartsWith("active", game.Show("MenuPlantasInteraccion.menuUI"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheEditMenuRefusesABlockedSide()
    {
        using var game = new Game();
        // W picks the upper side, which shows red because it is blocked. Return then places
        // nothing and the edit menu stays open.
        game.Run(Game.ToHouse + "\npress Q\npress W");
        Assert.Equal("active (0, 0) color (1, 0, 0, 0.4)", game.Show("MenuEdicion.ar"));
        game.Run("press Return\nwait 0.1");
        Assert.Null(Game.Find<Macetas>());
        Assert.StartsWith("active", game.Show("MenuEdicion.menuUI"));
    }

    [Fact]
    public void ContinueWithNoSaveFileLeavesTheHouseAsBuilt()
    {
        // A fresh folder has no save file, so Continue opens the house with no pot, the player at
        // the origin and the clock at 0.
        using var game = new Game();
        game.Run("wait 0.2\nclick MenuInicio.Continue\nwait 1.5");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(Game.Find<Macetas>());
        Assert.Equal(Vector3.zero, Game.Find<Jugador>().transform.position);
        Assert.Equal(0, GameManager.instance.time);
    }

    [Fact]
    public void SavingAndLoadingKeepsEveryPotField()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\n" + Game.PlacePotRight + "\n" + Game.OpenPot + "\n" + string.Format(Game.Plant, 9) + "\nwait 0.1");
        var pot = Game.Find<Macetas>();
        (pot.owntime, pot.growntime, pot.weettime, pot.weet, pot.sended, pot.started, pot.grown) = (7300, 42, 2, false, true, true, true);
        var datos = Game.Find<ControladorDatosJuego>();
        datos.GuardarDatos();
        datos.CargarDatos();
        game.Run("wait 0.02");
        var loaded = Object.FindObjectsOfType<Macetas>();
        // Loading replaces the old pot with a new instance and does not update it in place.
        Assert.Single(loaded);
        var p = loaded[0];
        Assert.NotSame(pot, p);
        Assert.Equal((9, 7300, 42, 1, true, true, true, true), (p.type, p.owntime, p.growntime, p.planted, p.alive, p.sended, p.started, p.grown));
        // Oxygen and intelligence are not set above. 130 and 32 come from planting type 9.
        Assert.Equal((130, 32), (p.oxigen, p.inteligent));
        Assert.Equal(1, p.weettime); // a loaded pot dries by one at once
        Assert.Equal(pot.transform.position.x, p.transform.position.x);
    }

    [Fact]
    public void TimeLeftIsTheHomeOxygenOverTenUpToEightHours()
    {
        using var game = new Game();
        // 1000 oxygen gives 100 seconds, so after 1 second 01:39 is left and no warning shows.
        game.ToLevel(oxygen: 1000);
        game.Run("wait 1");
        Assert.Equal(("01:39", ""), (game.Show("TiempoPlataformas.timerestint"), game.Show("TiempoPlataformas.warning")));
        // 300000 would give 30000 seconds, but the time is capped at 28800, eight hours, and reads
        // 28799 after a second in the reloaded level.
        GameManager.instance.oxigen = 300000;
        game.Run("click MenuPausa.regresar\nwait 0.1\nclick MapaMenu.goBuildings\nwait 1.1");
        Assert.Equal(28799, Game.Find<TiempoPlataformas>().timerest);
    }

    [Fact]
    public void TheLightBlendsTheTwoLucesOfItsQuarterOfTheDay()
    {
        using var game = new Game();
        game.Run(Game.ToHouse);
        var luz = Game.Find<ControladorLuz>();
        // 540 lies halfway between 360 and 720, so Day (1, 1, 1) and Evening (1, 0.5, 0.3) mix at
        // 0.5 into (1, 0.75, 0.65).
        GameManager.instance.time = 540;
        luz.ActualizarLuzPorTiempo();
        Assert.Equal("(1, 0.75, 0.65, 1)", luz.luzGlobal.color.ToString());
        // This time lies past 1440 and sits 1260 into the next span, again halfway through a
        // 360-long quarter.
        GameManager.instance.time = 1440 + 1260;
        luz.ActualizarLuzPorTiempo();
        Assert.Equal("(0.6, 0.5, 0.55, 1)", luz.luzGlobal.color.ToString());
    }

    [Fact]
    public void AJumpNeedsTheGround()
    {
        using var game = new Game();
        game.ToLevel();
        var body = Game.Find<PlayerplatformLvl>().GetComponent<Rigidbody2D>();
        // After one jump, a second W in the air adds no upward speed, so the vertical velocity
        // only falls from its rising value.
        game.Run("press W\nwait 0.2");
        float rising = body.linearVelocity.y;
        game.Run("press W");
        Assert.True(body.linearVelocity.y < rising);
    }

    [Fact]
    public void AnEnemyAtNoLifeDropsASeedAndThePlayerAtNoLifeEnds()
    {
        using var game = new Game();
        game.ToLevel();
        game.Run("hold D\nwait 3.2\nrelease D");
        int before = Object.FindObjectsOfType<Enemy>().Length;
        // Four swings at the enemy at x 18 destroy it and leave a type 4 seed where it stood.
        for (int i = 0; i < 4; i++) game.Run("press Mouse0\nwait 0.1");
        Assert.Equal(before - 1, Object.FindObjectsOfType<Enemy>().Length);
        var drop = Game.Find<DeteccionObjetos2DPlataformero>();
        Assert.Equal((4, 18f), (drop.type, drop.transform.position.x));
        // Player life at 0 ends the level within 0.1 seconds.
        Game.Find<PlayerplatformLvl>().vida = 0;
        Assert.Contains("scene 8", game.Run("wait 0.1"));
    }

    [Fact]
    public void EachEnemyAttacksThroughItsOwnArea()
    {
        using var game = new Game();
        game.ToLevel();
        // Enemy placement is random, so the level is reloaded up to 30 times until exactly two
        // enemies stand.
        for (int i = 0; i < 30 && Object.FindObjectsOfType<Enemy>().Length != 2; i++)
            game.Run("click MenuPausa.regresar\nwait 0.1\nclick MapaMenu.goBuildings\nwait 0.1");
        var enemies = Object.FindObjectsOfType<Enemy>();
        // first is the fixed enemy at x 18 and last is the randomly placed one.
        Enemy first = enemies.Single(e => e.transform.position.x == 18), last = enemies.Single(e => e != first);
        game.Run("hold D\nwait 3.4\nrelease D");
        // Swings and steps right until first is destroyed, which Unity's bool check on a destroyed
        // object reports as false.
        for (int i = 0; i < 10 && first; i++) game.Run("press Mouse0\nwait 0.3\nhold D\nwait 0.3\nrelease D");
        Assert.False(first);
        // After walking back and waiting, the last enemy's attack area is still its child and is
        // switched off while the player is away.
        game.Run("hold A\nwait 1.2\nrelease A\nwait 3.1");
        Assert.Equal(last.transform, last.at.transform.parent);
        Assert.False(last.at.gameObject.activeSelf);
        var player = Game.Find<PlayerplatformLvl>();
        int life = player.vida;
        game.Run("hold D");
        // Holding D, polls in 0.02 second steps until that area switches on and then until the
        // player's life drops. One hit through it costs exactly 10.
        for (int i = 0; i < 200 && !last.at.gameObject.activeSelf; i++) game.Run("wait 0.02");
        for (int i = 0; i < 200 && player.vida == life; i++) game.Run("wait 0.02");
        game.Run("release D");
        Assert.True(last.at.gameObject.activeSelf);
        Assert.Equal(life - 10, player.vida);
    }
}
