//Imported by Relic, RitualBellRelic and RitualLevelExplainer; nothing in it is used.
namespace TooltipSystem
{
}
