/// <summary>
/// For the listed games, initializes the DailyGoalsManager singleton on the main thread with a
/// SlotsGameplayGoalSet and a SlotsDailyGoalsHelper. Any other game skips daily goals setup
/// entirely.
/// </summary>
public class SlotsDailyGoalsComponent : AppComponent
{
    public SlotsDailyGoalsComponent(string gameName, string gameObjectName)
        : base(gameName, gameObjectName)
    {
        this.componentName = "SlotsDailyGoalComponent";
    }

    public override bool RunInMainThread { get { return true; } }
	
	public override void initializeOnMainThread()
	{
		switch (SlotsApp.getGame())
		{
			case GlobalGameNames.GameNames.Teewee:
			case GlobalGameNames.GameNames.Reelthumpin:
			case GlobalGameNames.GameNames.StreetFighter2:
			case GlobalGameNames.GameNames.RUGame:
			case GlobalGameNames.GameNames.Mimflip:
			case GlobalGameNames.GameNames.Loc0rHD:
			case GlobalGameNames.GameNames.NextGen:
				Log("InitSlotsDailyGoalComponent");
				MonoSingletonSelfGenerating<DailyGoalsManager>.Instance.InitDailyGoals(new SlotsGameplayGoalSet(), new SlotsDailyGoalsHelper());
				break;
		}
	}
}
