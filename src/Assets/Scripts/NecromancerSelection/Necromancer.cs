/// <summary>
/// Base for selectable necromancers; subclasses override the name, portrait key and two starting
/// relics, which they set in Init.
/// </summary>
public class Necromancer
{

    public virtual string NecromancerName { get; } = "";

    public virtual string NecromancerSprite { get; set; } = string.Empty;

   
    public virtual Relic StartingRelic1 { get; set; }
    public virtual Relic StartingRelic2 { get; set; }

    public virtual void Init ()
    {
       
    }
}
