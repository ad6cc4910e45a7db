/*
 * Building owns a document link and a collection of levels with one current level. New levels are
 * parented to the building, and the first one added becomes current when none is set yet.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using DocumentModel = Priteza.Datamodel.Document.Document;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class Building : AbstractChild
    {
        public Building()
        {
            Levels = new ElementCollection<Level>();
        }

        public ElementCollection<Level> Levels { get; private set; }

        public DocumentModel Document { get; set; }

        public Level CurrentLevel
        {
            get { return Levels.Current; }
            set { Levels.Current = value; }
        }

        public Level AddLevel(Level level)
        {
            level.Parent = this;
            Levels.Add(level);
            // Only fills an empty current slot, so adding later levels never changes the current
            // one.
            if (Levels.Current == null)
            {
                Levels.Current = level;
            }
            return level;
        }

        public override IEnumerable<AbstractChild> GetChildren()
        {
            // The level collection itself is exposed as the building's children.
            return Levels;
        }
    }
}
