/*
 * Clears the stored original value on a fixed set of game-log message attributes, so that only
 * their current values remain. StripAttributeOriginalValues looks up each attribute by key and
 * hands it to one of two generic helpers. A helper changes the attribute only when it is a
 * MutableAttribute. The message is changed in place, and the same instance is returned.
 */
using System.Collections.Generic;

using Canis.attributes;
using Canis.utils.localization;
using Canis.utils.ids;

using IronCanis.match;
using IronCanis.match.actions;
using IronCanis.data;
using IronCanis.data.attributes;

namespace IronCanis.util
{
    public static class IronAttributeUtil
    {
         /// <summary>
         /// Only the eleven attributes listed here are touched; any other attribute on the message
         /// keeps its original value.
         /// </summary>
         public static GameLogMessage StripAttributeOriginalValues(GameLogMessage message)
        {
            stripOriginalValueFromReferenceTypeAttr(message.GetAttribute<LocalizableTextVariables>(IronAttributes.LogText));
            stripOriginalValueFromReferenceTypeAttr(message.GetAttribute<AccountID>(IronAttributes.GameLogRequester));
            stripOriginalValueFromReferenceTypeAttr(message.GetAttribute<AccountID>(IronAttributes.GameLogReceiver));
            stripOriginalValueFromReferenceTypeAttr(message.GetAttribute<EntityID >(IronAttributes.EntityIDAttribute));
            stripOriginalValueFromReferenceTypeAttr(message.GetAttribute<List<FamilyHouses>>(IronAttributes.GameLogPlayers));
            stripOriginalValueFromReferenceTypeAttr(message.GetAttribute<string>(IronAttributes.GameLogFlavor));

            // These keys hold nullable value types, so default(T) in the second helper is null
            // here, the same as the reference-type helper sets.
            stripOriginalValueFromValueTypeAttr(message.GetAttribute<int?>(IronAttributes.Round));
            stripOriginalValueFromValueTypeAttr(message.GetAttribute<int?>(IronAttributes.GameLogID));
            stripOriginalValueFromValueTypeAttr(message.GetAttribute<int?>(IronAttributes.GameLogVersion));
            stripOriginalValueFromValueTypeAttr(message.GetAttribute<bool?>(IronAttributes.IsReconnect));
            stripOriginalValueFromValueTypeAttr(message.GetAttribute<LogTypes?>(IronAttributes.LogType));
            return message;
        }

        private static void stripOriginalValueFromReferenceTypeAttr<T>(IAttribute<T> attribute) where T : class
        {
            // A null result from GetAttribute, or any implementation other than MutableAttribute,
            // fails this pattern match and is skipped without error.
            if (attribute is MutableAttribute<T> attr)
            {
                attr.OriginalValue = null;
            }
        }

        private static void stripOriginalValueFromValueTypeAttr<T>(IAttribute<T> attribute)
        {
            if (attribute is MutableAttribute<T> attr)
            {
                attr.OriginalValue = default(T);
            }
        }
    }
}
