/*
 * Describes a dialogue that plays at a given phase and time as a list of sections, each holding a
 * character, text, a Top flag and an audio file name; PostDeserialize guarantees a non-null
 * section list after loading.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace BattleGroupModel
{
    [Serializable]
    public class Conversation : IPostDeserialize
    {
        public Conversation()
        {
        }

        public int Phase { get; set; }

        public int Time { get; set; }

        public List<ConversationSection> ConversationSections { get; set; }

        #region IPostDeserialize Members

        public void PostDeserialize()
        {
            // The constructor leaves this list null, so a Conversation loaded without sections
            // gets an empty list here instead.
            if (this.ConversationSections == null)
            {
                this.ConversationSections = new List<ConversationSection>();
            }
        }

        #endregion
    }

    [Serializable]
    public class ConversationSection
    {
        public ConversationSection()
        {
        }

        /// <summary>
        /// Copies Character, Text and Top only; AudioFileName stays null on the copy.
        /// </summary>
        public ConversationSection(ConversationSection other)
        {
            this.Character = other.Character;
            this.Text = other.Text;
            this.Top = other.Top;
        }

        public ConversationImageCharacter Character { get; set; }

        public string Text { get; set; }

        public bool Top { get; set; }

        public string AudioFileName { get; set; }
    }
}
