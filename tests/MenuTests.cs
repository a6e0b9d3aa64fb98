using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void NewGameStartsTheGarageWithAFreshSavedGame()
    {
        Data.GameSave.Money = 5;
        Assert.Null(Find<MainMenu>().ContinueButton.activeInHierarchy ? "shown" : null);
        Run("click New Game");
        Assert.NotNull(Find<Garage>());
        Assert.Equal(1000, Data.GameSave.Money);
        Assert.Empty(Data.GameSave.CarsOwn);
        Assert.True(Core.CheckForGameSave());
    }
}
