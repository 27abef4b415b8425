/*
 * Serializable holder for an ordered list of Part objects, with helpers to add a part, remove one
 * by ItemID and replace one in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class Body
{
    public List<Part> BodyParts = new List<Part>();


    public Body()
    {
    }

    public Body(List<Part> ThisBodiesParts)
    {
        BodyParts = ThisBodiesParts;
    }

    public void AddBodyPart(Part ThisPart)
    {
        BodyParts.Add(ThisPart);
    }

    public void RemoveBodypart(Part ThisPart)
    {
        // LINQ First throws if no part has a matching ItemID.
        BodyParts.Remove(BodyParts.First(x => x.ItemID == ThisPart.ItemID));
    }

    public void ReplacePartAtIndex(int index, Part ThisPart)
    {
        // Inserting first and then removing at index+1 keeps the count unchanged and leaves the
        // new part at index.
        BodyParts.Insert(index, ThisPart);
        BodyParts.RemoveAt(index+1);
    }
}
