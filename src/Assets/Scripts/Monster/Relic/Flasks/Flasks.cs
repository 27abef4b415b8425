//Imported by MonsterCard and MonsterCardTooltip; nothing in it is used.
namespace Assets.Scripts.Monster.Relic.Flasks
{
}
