// One short test a job of shared/jobs.md, driven through the example's scenes as a person drives them.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Build index of the scene that is active now, read from SceneManager itself rather than from
    /// the "scene N" lines the host prints.
    /// </summary>
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Starts with Continue and no save, goes into a level and lets it end, then follows the title,
    /// scene 9 and the creator to see when the continue flag is set and when it is cleared.
    /// </summary>
    [Fact]
    public void NewGameGoesThroughTheIntroToTheCharacter()
    {
        using var game = new Game();
        // A new GameManager holds no oxygen, so the first level starts with no time left and
        // reaches its end screen within the 1.5 second wait.
        game.Run("wait 0.2\nclick MenuInicio.Continue\nwait 0.2\n" + Game.ToMap + "\nclick MapaMenu.goBuildings\nwait 1.5"); // no oxygen: the level ends
        // The flag set by Continue stays up through the level and the end screen.
        Assert.Equal("True", game.Show("GameManager.continiu"));
        Assert.Contains("scene 0", game.Run("click MenuMuerteOWin.titulos\nwait 0.1"));
        // Play on the title goes to scene 9 first, not straight to the creator.
        Assert.Contains("scene 9", game.Run("click MenuInicio.Play\nwait 0.1"));
        Assert.Contains("scene 1", game.Run("click MobimientoEsenas.escenaPerzonalizacion\nwait 0.1"));
        // Once the creator is open the flag is down again, so this run counts as a new game.
        Assert.Equal("False", game.Show("GameManager.continiu"));
    }

    /// <summary>
    /// One game builds a save with a planted pot. A second game on the same folder then checks that
    /// Continue brings back the scene, the stock, the position, the pot, the look and the clock.
    /// </summary>
    [Fact]
    public void ContinueRestoresTheSave()
    {
        using var first = new Game();
        // Plants type 3, lets it grow for 2 seconds, then walks back to the door. The trip to the
        // map on the next line is what writes the save, as the door test shows.
        first.Run(Game.ToHouseAsAna + "\n" + Game.PlacePotRight + "\n" + Game.OpenPot + "\n" + string.Format(Game.Plant, 3) + "\nwait 2\n" + Game.BackToDoor);
        first.Run(Game.ToMap);
        // The saved clock is read from the file so that the clock check at the end has a fixed
        // starting point.
        float saved = JsonUtility.FromJson<DatosGuardadosJugador>(File.ReadAllText(Path.Combine(first.Folder, "DatosGuardadosJugador.json"))).time;
        // Both games share one folder. Disposal runs in reverse order, so this game deletes the
        // folder and the delete by first then throws DirectoryNotFoundException, an IOException
        // that Dispose swallows.
        using var game = new Game(first.Folder);
        game.Run("wait 0.2\nclick MenuInicio.Continue\nwait 0.2");
        Assert.Equal(2, Scene);
        // Index 3 reads 0 because the only type-3 seed went into the pot.
        Assert.Equal("1, 1, 1, 0, 1, 1, 1, 1, 1, 1", game.Show("Jugador.plantas"));
        // The player comes back near the door, below y -1.9, not at the origin where a house with
        // no save puts it.
        Assert.True(Game.Find<Jugador>().transform.position.y < -1.9f);
        var pot = Game.Find<Macetas>();
        Assert.Equal((3, 1, 2), (pot.type, pot.planted, pot.weettime));
        // growntime is checked in a range because the 2 second wait and the frame steps don't land
        // on an exact count.
        Assert.InRange(pot.growntime, 230, 238);
        var gm = GameManager.instance;
        Assert.False(gm.tuto);
        Assert.Equal(("Ana", 2, 1, 3, 2, 1, false), (gm.nombre, gm.ojos, gm.piel, gm.colorpelo, gm.tipopelo, gm.ropa, gm.pestañas));
        // The in-game look shows hair colour 3 with the same sprite name the creator preview uses.
        Assert.Contains("sprite pelocorto3", game.Show("Skinchanger.impelocorto"));
        game.Run("wait 2.1");
        // After 2.1 seconds of play the clock stands 2 to 3 seconds past the saved value, so it
        // went on from the save and not from zero.
        Assert.InRange(gm.time, saved + 2, saved + 3);
    }

    /// <summary>
    /// GoBack in the creator returns to the title, and Quit there sets the host's Done flag.
    /// </summary>
    [Fact]
    public void QuitEndsTheRunAndGoBackReturnsToTheTitle()
    {
        using var game = new Game();
        game.Run(Game.ToCreator);
        Assert.Contains("scene 0", game.Run("click MenuInicio.GoBack\nwait 0.1"));
        game.Run("click MenuInicio.Quit");
        Assert.True(game.Host.Done);
    }

    /// <summary>
    /// Fills the creator with Ana's choices, then checks the preview images and the GameManager
    /// fields before moving on to the house.
    /// </summary>
    [Fact]
    public void CreatingTheCharacterFillsThePreviewAndTheGameManager()
    {
        using var game = new Game();
        game.Run(Game.ToCreator + "\n" + Game.Ana + "\nwait 0.1");
        Assert.Contains("sprite ojos2", game.Show("MenuPersonalizacion.imojos"));
        Assert.Contains("sprite piel1", game.Show("MenuPersonalizacion.impiel"));
        Assert.Contains("sprite pelocorto3", game.Show("MenuPersonalizacion.impelocorto"));
        // With these choices the long-hair image is hidden and only the short-hair one shows.
        Assert.StartsWith("inactive", game.Show("MenuPersonalizacion.impelolargo"));
        var gm = GameManager.instance;
        // Hair type 2 and clothes 1 come from the peloskin and ropaskin clicks in Game.Ana. Lashes
        // stay false because nothing sets them.
        Assert.Equal(("Ana", 2, 1, 3, 2, 1, false), (gm.nombre, gm.ojos, gm.piel, gm.colorpelo, gm.tipopelo, gm.ropa, gm.pestañas));
        Assert.Contains("scene 2", game.Run("click MenuPersonalizacion.pasaralJuego\nwait 0.1"));
    }

    [Fact]
    public void WalkingTheHouseMovesFlipsAndAnimatesTheChosenLook()
    {
        using var game = new Game();
        game.Run(Game.ToHouseAsAna);
        // Holding A walks left, and the x scale of -5 mirrors the sprite.
        game.Run("hold A\nwait 0.2");
        var player = Game.Find<Jugador>();
        Assert.True(player.transform.position.x < -0.5f);
        Assert.Equal(-5, player.transform.localScale.x);
        // Each body part has its own animator. Every animator gets the same direction and speed,
        // and its Type comes from the matching choice: eyes 2, hair colour 3, skin 1, clothes 1.
        Assert.Equal("Horizontal=-1 Vertical=0 Speed=1 Type=2", game.Show("Jugador.eyes"));
        Assert.Equal("Horizontal=-1 Vertical=0 Speed=1 Type=3", game.Show("Jugador.shorthair"));
        Assert.Equal("Horizontal=-1 Vertical=0 Speed=1 Type=1", game.Show("Jugador.skin"));
        Assert.Equal("Horizontal=-1 Vertical=0 Speed=1 Type=1", game.Show("Jugador.clothes"));
        Assert.Equal("sprite pelocorto3", game.Show("Skinchanger.impelocorto").Split(") ")[1]);
        Assert.StartsWith("inactive", game.Show("Skinchanger.impestañas"));
        // While walking left the eye image sits at a side-view offset.
        Assert.Equal(new Vector3(0.056f, 0.094f, -0.16f), Game.Find<Skinchanger>().imojos.transform.localPosition);
        game.Run("release A\nhold W\nwait 0.1");
        // Walking up hides the eye image.
        Assert.StartsWith("inactive", game.Show("Skinchanger.imojos"));
        game.Run("release W\nhold S\nwait 0.1");
        // Walking down brings the eyes back at a different offset. The lashes stay hidden here as
        // well, since they were never chosen.
        Assert.Equal(new Vector3(-0.0177f, 0.1111f, -0.16f), Game.Find<Skinchanger>().imojos.transform.localPosition);
        Assert.StartsWith("inactive", game.Show("Skinchanger.impestañas"));
    }

    [Fact]
    public void TheClockAndHudCount()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\nwait 3");
        // The clock counts whole seconds and the host's start point varies, so a 3 second wait can
        // read either 2 or 3.
        Assert.Matches("^00:0[23]$", game.Show("MenuManager.timeint"));
        Assert.Equal("00", game.Show("MenuManager.daysint"));
        // Oxygen shows three zero-padded digits, here 0 because nothing has grown.
        Assert.Equal("000", game.Show("MenuManager.oxigenint"));
    }

    [Fact]
    public void EscapePausesTheHouseAndTheClock()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\nwait 1.1\npress Escape");
        Assert.StartsWith("active", game.Show("MenuManager.menuUI"));
        // Pausing sets timeScale to 0, and the 3 second wait that follows leaves the game clock
        // where it was.
        Assert.Equal(0, Time.timeScale);
        int time = GameManager.instance.time;
        game.Run("wait 3");
        Assert.Equal(time, GameManager.instance.time);
        // A second Escape closes the menu and restores timeScale 1, and the clock moves on again
        // within 1.1 seconds.
        game.Run("press Escape\nwait 1.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameManager.instance.time > time);
    }

    [Fact]
    public void AFreeSideShowsGreenAndReturnPlacesThePot()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\npress Q\npress D");
        // Q opens the edit menu and D picks the right side. The green tint at alpha 0.4 marks the
        // side as free, while a blocked side shows red in RuleTests.
        Assert.Equal("active (0, 0) color (0, 1, 0, 0.4)", game.Show("MenuEdicion.der"));
        game.Run("press Return\nwait 0.1");
        var pot = Game.Find<Macetas>();
        // Return places the pot at x 3 to 3.2 and closes the edit menu.
        Assert.InRange(pot.transform.position.x, 3f, 3.2f);
        Assert.StartsWith("inactive", game.Show("MenuEdicion.menuUI"));
    }

    [Fact]
    public void PlantingSpendsASeedAndTheGrownPlantGivesItsOxygen()
    {
        using var game = new Game();
        // Choosing type 4 in the plant menu pauses the game and shows the stock of that type, one
        // seed.
        game.Run(Game.ToHouse + "\n" + Game.PlacePotRight + "\n" + Game.OpenPot + "\nclick MenuPlantasInteraccion.OpcionSeleccionada 4\nwait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("1", game.Show("MenuPlantasInteraccion.num"));
        game.Run("click MenuPlantasInteraccion.plantar\nwait 0.1");
        var pot = Game.Find<Macetas>();
        // Planting type 4 sets a 60 second grow time and the oxygen 40 and intelligence 5 the
        // plant will give. It also spends the seed and unpauses the game.
        Assert.Equal((1, 60, 40, 5), (pot.planted, pot.growntime, pot.oxigen, pot.inteligent));
        Assert.Equal(0, Game.Find<Jugador>().plantas[4]);
        Assert.Equal(1, Time.timeScale);
        // After 61 seconds the pot is grown. Its oxygen and intelligence have been added to the
        // GameManager and the HUD, and the type-4 plant sprite shows.
        game.Run("wait 61");
        Assert.True(pot.grown);
        Assert.Equal((40, 5), (GameManager.instance.oxigen, GameManager.instance.inteligent));
        Assert.Equal("040", game.Show("MenuManager.oxigenint"));
        Assert.True(Game.Find<SkinPlanta>().typesPlants[4].activeSelf);
        // E reopens the plant menu and Escape closes it without opening the pause menu, so time
        // keeps running.
        game.Run("press E\npress Escape");
        Assert.StartsWith("inactive", game.Show("MenuPlantasInteraccion.menuUI"));
        Assert.StartsWith("inactive", game.Show("MenuManager.menuUI"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// The mission text moves on as each tutorial step is done: moving, then placing a pot, then
    /// planting.
    /// </summary>
    [Fact]
    public void TheTutorialFollowsMovingPlacingAndPlanting()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\npress A");
        Assert.Equal("Put a flowerpot", game.Show("MenuManager.misionesList"));
        game.Run(Game.PlacePotRight + "\n" + Game.OpenPot);
        Assert.Equal("Plant any plant in the list.", game.Show("MenuManager.misionesList"));
        game.Run(string.Format(Game.Plant, 1) + "\nwait 0.1");
        Assert.Equal("All tutorial missions completed!", game.Show("MenuManager.misionesList"));
        // After the last mission the checker is hidden and the tutorial flag is cleared.
        Assert.StartsWith("inactive", game.Show("MenuManager.misioncheckertest"));
        Assert.False(GameManager.instance.tuto);
    }

    [Fact]
    public void FlowieTalksThroughElevenLines()
    {
        using var game = new Game();
        // Walks up to Flowie and starts the talk with E.
        game.Run(Game.ToHouse + "\nhold W\nwait 0.5\nrelease W\npress E");
        Assert.Equal("Hello.", game.Show("FlowieDialogues.textoDialogo"));
        // Ten Spaces step from the first line to the eleventh, and the panel stays open on that
        // line.
        for (int i = 0; i < 10; i++) game.Run("press Space");
        Assert.Equal("If you need me to repeat it, I'm here.", game.Show("FlowieDialogues.textoDialogo"));
        Assert.StartsWith("active", game.Show("FlowieDialogues.menuUI"));
        // One more Space closes the panel and leaves time running.
        game.Run("press Space");
        Assert.StartsWith("inactive", game.Show("FlowieDialogues.menuUI"));
        Assert.Equal(1, Time.timeScale);
        // Once the talk is over, E and Escape leave both the dialogue and the pause menu closed.
        game.Run("press E\npress Escape");
        Assert.StartsWith("inactive", game.Show("FlowieDialogues.menuUI"));
        Assert.StartsWith("inactive", game.Show("MenuManager.menuUI"));
    }

    [Fact]
    public void SleepingInANewGameMovesTheClockOnAndLoadsTheSave()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\nwait 2");
        int before = GameManager.instance.time;
        // Sleeping reloads the house scene and writes the save file.
        Assert.Contains("scene 2", game.Run(Game.Sleep));
        Assert.True(File.Exists(Path.Combine(game.Folder, "DatosGuardadosJugador.json")));
        // The clock ends 360 to 362 seconds past its value before the walk to the bed.
        Assert.InRange(GameManager.instance.time, before + 360, before + 362);
        game.Run("wait 1");
        // The readout is minutes:seconds, so 363 reads 06:03. The single "0" prefix holds only
        // while fewer than 10 seconds have passed since 360.
        Assert.Equal("06:0" + (GameManager.instance.time - 360), game.Show("MenuManager.timeint"));
    }

    [Fact]
    public void TheSaveHoldsThePlayerClockLookAndPots()
    {
        using var game = new Game();
        // Ana plants type 0 and goes out through the door, and the save file is then read back
        // directly.
        game.Run(Game.ToHouseAsAna + "\n" + Game.PlacePotRight + "\n" + Game.OpenPot + "\n" + string.Format(Game.Plant, 0) + "\nwait 1.1\n" + Game.BackToDoor + "\n" + Game.ToMap);
        var save = JsonUtility.FromJson<DatosGuardadosJugador>(File.ReadAllText(Path.Combine(game.Folder, "DatosGuardadosJugador.json")));
        Assert.Equal(0, save.plantas[0]);
        Assert.True(save.posicion.y < -1.9f);
        Assert.False(save.tuto);
        Assert.True(save.time >= 1);
        Assert.Equal(("Ana", 2, 1, 3, 2, 1), (save.nombre, save.ojos, save.piel, save.colorpelo, save.tipopelo, save.ropa));
        // Exactly one pot is saved. It is alive and wet with weettime 3, at the x where it was
        // placed.
        var pot = Assert.Single(save.macetas);
        Assert.Equal((0, 1, 3, true, true), (pot.type, pot.planted, pot.weettime, pot.alive, pot.weet));
        Assert.InRange(pot.posicion.x, 3f, 3.2f);
        Assert.True(pot.owntimerest < 120);
    }

    [Fact]
    public void TheDoorSavesAndOpensTheMap()
    {
        using var game = new Game();
        // Going through the door leads to the map and writes the save file.
        Assert.Contains("scene 3", game.Run(Game.ToHouse + "\n" + Game.ToMap));
        Assert.True(File.Exists(Path.Combine(game.Folder, "DatosGuardadosJugador.json")));
    }

    [Fact]
    public void TheMapOpensEachLevelAndTakesTheLevelHome()
    {
        using var game = new Game();
        // No exception text may appear in the host output on the way to the map.
        Assert.DoesNotContain("Exception", game.Run(Game.ToHouse + "\n" + Game.ToMap));
        // Advice toggles the warning panel on and then off.
        game.Run("click MapaMenu.Advice");
        Assert.StartsWith("active", game.Show("MapaMenu.Advertencia"));
        game.Run("click MapaMenu.Advice");
        Assert.StartsWith("inactive", game.Show("MapaMenu.Advertencia"));
        // Each level button opens its own scene, 4 to 7. regresar in the pause menu goes back to
        // the map before the next button is tried.
        foreach (var (button, scene) in new[] { ("goBuildings", 4), ("goHouses", 5), ("goMalls", 6), ("goParks", 7) })
        {
            Assert.Contains("scene " + scene, game.Run($"click MapaMenu.{button}\nwait 0.1"));
            game.Run("click MenuPausa.regresar\nwait 0.1");
        }
        // 100 oxygen gives a 10 second level, enough for the walk to the tree and the 2 second
        // wait.
        GameManager.instance.oxigen = 100;
        game.Run("click MapaMenu.goBuildings\nwait 0.1\nhold D\nwait 0.8\nrelease D\npress E\nwait 2\nclick MenuPausa.regresar\nwait 0.1");
        float saved = JsonUtility.FromJson<DatosGuardadosJugador>(File.ReadAllText(Path.Combine(game.Folder, "DatosGuardadosJugador.json"))).time;
        // Going home puts the clock 2 to 3 seconds past the time the save held on the map, about
        // the time spent in the level.
        Assert.Contains("scene 2", game.Run("click MapaMenu.goHome\nwait 0.2"));
        Assert.InRange(GameManager.instance.time, saved + 2, saved + 3);
        // The tree's seed reached the house stock at index 2.
        Assert.Equal(2, Game.Find<Jugador>().plantas[2]);
        int home = GameManager.instance.time;
        // At home the clock runs one unit per second, so 3.1 seconds adds exactly 3.
        game.Run("wait 3.1");
        Assert.Equal(home + 3, GameManager.instance.time);
    }

    [Fact]
    public void RunJumpAndSwing()
    {
        using var game = new Game();
        // ToLevel leaves 288000 oxygen, 28800 seconds of level time, so the timer can't end this
        // run.
        game.ToLevel();
        var player = Game.Find<PlayerplatformLvl>();
        game.Run("hold A\nwait 0.2\nrelease A");
        // Facing left flips the level player to an x scale of -4.
        Assert.Equal(-4, player.transform.localScale.x);
        Assert.True(player.transform.position.x < -0.5f);
        game.Run("press W\nwait 0.1");
        // JumpState reads 1 while rising, -1 while falling and 0 once back on the ground at y
        // -0.9.
        Assert.Equal(1, player.animator.GetFloat("JumpState"));
        game.Run("wait 0.4");
        Assert.Equal(-1, player.animator.GetFloat("JumpState"));
        game.Run("wait 1");
        Assert.Equal(0, player.animator.GetFloat("JumpState"));
        Assert.Equal(-0.9f, player.transform.position.y, 2);
        // After walking right for 3.4 seconds, one swing shows the axe, and the enemy found reads
        // 30 life.
        game.Run("hold D\nwait 3.4\nrelease D\npress Mouse0");
        Assert.StartsWith("active", game.Show("PlayerplatformLvl.hacha"));
        Assert.Equal(30, Game.Find<Enemy>().vida);
        game.Run("wait 0.3");
        // The axe hides again within 0.3 seconds, and the player's life text still reads 100.
        Assert.StartsWith("inactive", game.Show("PlayerplatformLvl.hacha"));
        Assert.Equal("100", game.Show("PlayerplatformLvl.vidatxt"));
    }

    [Fact]
    public void TheOxygenTimerCountsAndEndsTheLevel()
    {
        using var game = new Game();
        // 80 oxygen gives 8 seconds, so after 1 second 00:01 has passed and 00:07 is left, with
        // the low-oxygen warning shown.
        game.ToLevel(oxygen: 80);
        game.Run("wait 1");
        Assert.Equal("00:01", game.Show("TiempoPlataformas.timeint"));
        Assert.Equal("00:07", game.Show("TiempoPlataformas.timerestint"));
        Assert.Equal("Wait, Go back You Don't have enougth oxigen", game.Show("TiempoPlataformas.warning"));
        // The level has not ended by 8.5 seconds and has ended by 9.5, when the end scene loads
        // and 9 is stored as the level time.
        Assert.DoesNotContain("scene 8", game.Run("wait 7.5"));
        Assert.Contains("scene 8", game.Run("wait 1"));
        Assert.Equal(9, GameManager.instance.timePlatformLevel);
    }

    [Fact]
    public void SeedsAreScatteredAndPickedUp()
    {
        using var game = new Game();
        game.ToLevel();
        var seeds = Object.FindObjectsOfType<DeteccionObjetos2DPlataformero>();
        // Three seeds lie between x 8 and 14, and each shows the sprite of its own type.
        Assert.Equal(3, seeds.Length);
        Assert.All(seeds, s => Assert.InRange(s.transform.position.x, 8, 14));
        Assert.All(seeds, s => Assert.True(s.typesPlants[s.type].activeSelf));
        // The first seed's type is kept so its GameManager stock can be checked after pickup.
        int before = seeds[0].type;
        string log = game.Run("hold D\nwait 3\nrelease D");
        // Walking right for 3 seconds passes over all three seeds. Each pickup logs one collect
        // sound and removes its seed.
        Assert.Equal(3, log.Split("sound: collect").Length - 1);
        Assert.Empty(Object.FindObjectsOfType<DeteccionObjetos2DPlataformero>());
        Assert.True(GameManager.instance.plas[before] >= 2);
        Assert.Equal(13, Game.Find<PlayerplatformLvl>().plantas.Sum());
    }

    [Fact]
    public void AnEnemyThatSeesThePlayerAttacks()
    {
        using var game = new Game();
        game.ToLevel();
        var placed = Object.FindObjectsOfType<Enemy>().Where(e => e.transform.position.x != 18);
        // Every enemy except the fixed one at x 18 stands at x 22 or 26.
        Assert.All(placed, e => Assert.Contains(e.transform.position.x, new[] { 22f, 26f }));
        var enemy = Object.FindObjectsOfType<Enemy>().Single(e => e.transform.position.x == 18);
        // After 2.5 seconds of walking the enemy at x 18 turns to a negative x scale, logs its
        // bite sound and sets its attack flag.
        string log = game.Run("hold D\nwait 2.5\nrelease D");
        Assert.Contains("sound: bite", log);
        Assert.Equal(-1.788575f, enemy.transform.localScale.x);
        Assert.True(enemy.Animator.GetBool("Atackin"));
        // In 0.9 more seconds the hit lands: life drops from 100 to 90, the damage overlay shows
        // and the player is pushed left and up off the ground line.
        game.Run("hold D\nwait 0.9\nrelease D");
        var player = Game.Find<PlayerplatformLvl>();
        Assert.Equal(90, player.vida);
        Assert.StartsWith("active", game.Show("PlayerplatformLvl.dañopantalla"));
        Assert.True(player.GetComponent<Rigidbody2D>().linearVelocity.x < 0 && player.transform.position.y > -0.85f);
    }

    [Fact]
    public void ATreeGivesItsSeed()
    {
        using var game = new Game();
        game.ToLevel();
        game.Run("hold D\nwait 1.2\nrelease D");
        // The E prompt is hidden 1.2 seconds to the right and shows after stepping back 0.4
        // seconds, so it appears only near the tree.
        Assert.StartsWith("inactive", game.Show("ArbolColectible.LetraE"));
        game.Run("hold A\nwait 0.4\nrelease A");
        Assert.StartsWith("active", game.Show("ArbolColectible.LetraE"));
        game.Run("press E\nwait 0.1");
        // E removes the tree and adds its seed at index 2 to both the level stock and the
        // GameManager.
        Assert.Null(Game.Find<ArbolColectible>());
        Assert.Equal(2, Game.Find<PlayerplatformLvl>().plantas[2]);
        Assert.Equal(2, GameManager.instance.plas[2]);
    }

    [Fact]
    public void TheStairsFlipThePlatforms()
    {
        using var game = new Game();
        game.ToLevel();
        var stairs = Game.Find<escaleras>();
        // Walking left onto the stairs for 0.6 seconds makes the upper platform collider solid and
        // turns the lower one into a trigger.
        game.Run("hold A\nwait 0.6\nrelease A");
        Assert.False(stairs.arriba[0].isTrigger);
        Assert.True(stairs.abajo[0].isTrigger);
    }

    [Fact]
    public void TheDoorTakesTheStockBackToTheMap()
    {
        using var game = new Game();
        game.ToLevel();
        // Takes the tree's seed, then walks left for 2.2 seconds to the door, where the E prompt
        // shows.
        game.Run("hold D\nwait 1.2\nrelease D\nhold A\nwait 0.4\nrelease A\npress E\nhold A\nwait 2.2\nrelease A");
        Assert.StartsWith("active", game.Show("DoorPlatformLvl.LetraE"));
        Assert.Contains("scene 3", game.Run("press E\nwait 0.1"));
        game.Run("click MapaMenu.goHome\nwait 0.2");
        // The seed taken in the level is in the house stock after the map.
        Assert.Equal(2, Game.Find<Jugador>().plantas[2]);
    }

    [Fact]
    public void TheLevelPausesOnReleaseAndGoesBack()
    {
        using var game = new Game();
        game.ToLevel();
        // Holding Escape does not pause. The pause menu opens on release.
        game.Run("hold Escape\nwait 0.1");
        Assert.Equal(1, Time.timeScale);
        game.Run("release Escape\nwait 0.02");
        Assert.StartsWith("active", game.Show("MenuPausa.menupausa"));
        Assert.Equal(0, Time.timeScale);
        // Escape resumes the game, a second press pauses again, and regresar from that pause
        // reaches the map with timeScale back at 1.
        game.Run("press Escape");
        Assert.Equal(1, Time.timeScale);
        game.Run("press Escape");
        Assert.Contains("scene 3", game.Run("click MenuPausa.regresar\nwait 0.1"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheEndScreenGoesBackToTheTitle()
    {
        using var game = new Game();
        // load 8 opens the end screen directly. Both its title button and goback.back lead to
        // scene 0, and goback restores the timeScale set to 0 just before it.
        game.Run("load 8");
        Assert.Contains("scene 0", game.Run("click MenuMuerteOWin.titulos\nwait 0.1"));
        game.Run("load 8");
        Time.timeScale = 0;
        Assert.Contains("scene 0", game.Run("click goback.back\nwait 0.1"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheLightFollowsTheClock()
    {
        using var game = new Game();
        game.Run(Game.ToHouse);
        // The house starts with the global light at (1, 0.8, 0.6).
        Assert.Equal("(1, 0.8, 0.6, 1)", game.Show("ControladorLuz.luzGlobal.color"));
        game.Run(Game.Sleep + "\nwait 30");
        var c = Game.Find<ControladorLuz>().luzGlobal.color;
        float evening = (GameManager.instance.time - 360) / 360f; // Day (1, 1, 1) towards Evening (1, 0.5, 0.3)
        Assert.Equal(1, c.r, 3);
        // With the clock near 391 after the sleep and the 30 second wait, evening is about 0.086,
        // so green is near 0.957 and blue near 0.94.
        Assert.Equal(1 - 0.5f * evening, c.g, 0.003);
        Assert.Equal(1 - 0.7f * evening, c.b, 0.003);
    }

    [Fact]
    public void PotsPlayTheirSounds()
    {
        using var game = new Game();
        game.Run(Game.ToHouse + "\n" + Game.PlacePotRight + "\n" + Game.OpenPot);
        // Planting, watering and removing each log their own sound, and E reopens the plant menu
        // before each button.
        Assert.Contains("sound: plant", game.Run(string.Format(Game.Plant, 0)));
        Assert.Contains("sound: water", game.Run("press E\nclick MenuPlantasInteraccion.mojar"));
        Assert.Contains("sound: remove", game.Run("press E\nclick MenuPlantasInteraccion.desplant"));
    }

    [Fact]
    public void TheCameraFollowsThePlayer()
    {
        using var game = new Game();
        game.ToLevel();
        game.Run("hold D\nwait 1\nrelease D\nwait 1");
        var camera = Game.Find<movcamara>().transform;
        var player = Game.Find<PlayerplatformLvl>().transform.position;
        // After walking and a 1 second settle, the camera is on the player's x, one unit above it,
        // at z -4, facing mostly along +z with a slight upward tilt.
        Assert.Equal(player.x, camera.position.x, 1);
        Assert.Equal(player.y + 1, camera.position.y, 1);
        Assert.Equal(-4, camera.position.z, 1);
        Assert.True(camera.forward.z > 0.9f && camera.forward.y > 0);
    }

    [Fact]
    public void TheDropdownSampleNeedsASelection()
    {
        using var game = new Game();
        // With no choice made the button reports an error. After choosing 2 and 1 it lists both
        // values.
        game.Run("load DropdownSample\nclick DropdownSample.OnButtonClick");
        Assert.Equal("Error: Please make a selection", game.Show("DropdownSample.text"));
        game.Run("set DropdownSample.dropdownWithoutPlaceholder 2\nset DropdownSample.dropdownWithPlaceholder 1\nclick DropdownSample.OnButtonClick");
        Assert.Equal("Selected values:\n2 - 1", game.Show("DropdownSample.text"));
    }
}
