// Stand-in for GoKit's GoEaseType: the ease names the game uses (see GoTween for how they are applied).
public enum GoEaseType
{
	Linear,
	QuadIn,
	QuadOut,
	QuadInOut,
	CubicInOut,
	CircInOut,
	ExpoInOut,
	ElasticInOut,
	ElasticPunch,
	BackIn,
	BackInOut,
	Punch,
	PunchChaotic
}
