/*
 * Wraps an attribute collection as one game log entry. Getters read typed attributes and supply a
 * fallback when one is missing. The With methods write through Has and return the same instance,
 * so a message can be built in one chained expression. The flavor string sorts a message into
 * support or alliance requests, responses and local notifications. Equality compares flavor and
 * text, and also the ID when this instance's ID is positive; the hash uses only flavor and text.
 */
using System;
using System.Collections.Generic;
using IronCanis.util;
using Canis.attributes;
using Canis.utils.ids;
using IronCanis.data;
using Canis.utils.localization;
using IronCanis.data.attributes;

namespace IronCanis.match
{
    /// <summary>
    /// Stores every field as an attribute on the ObjectAttributes base rather than as C# fields, so
    /// the getters and setters only ever go through attribute keys.
    /// </summary>
    public class GameLogMessage : ObjectAttributes, IEquatable<GameLogMessage>
    {
        public GameLogMessage()
        {
        }

        public GameLogMessage(SerializableAttributes attributes) : base(attributes)
        {
            // Runs the same stripping as Truncate on the attributes just loaded by the base
            // constructor, before the message is used.
            Truncate();
        }

        public GameLogMessage Truncate()
        {
            IronAttributeUtil.StripAttributeOriginalValues(this);
            return this;
        }

        public List<FamilyHouses> GetLogPlayers()
        {
            // Passes a new empty list as the fallback, so a message without players does not share
            // one list object with other messages.
            return GetAttributeValue<List<FamilyHouses>>(IronAttributes.GameLogPlayers, new List<FamilyHouses>());
        }

        public string GetText()
        {
            // Unlike the other getters, this passes no fallback and reads Value directly. Equals
            // and GetHashCode call it, so they depend on LogText having been set.
            return GetAttribute<LocalizableTextVariables>(IronAttributes.LogText).Value;
        }

        public int GetRound()
        {
            // No fallback is given here, so a missing round comes from GetAttributeValue's own
            // default.
            return GetAttributeValue<int>(IronAttributes.Round);
        }
    
        public string GetFlavor()
        {
            return GetAttributeValue<string>(IronAttributes.GameLogFlavor, string.Empty);
        }

        public bool IsSupportRequest()
        {
            return GetAttributeValue<string>(IronAttributes.GameLogFlavor, string.Empty) == "RequestSupport";
        }

        public bool IsAllianceRequest()
        {
            return GetAttributeValue<string>(IronAttributes.GameLogFlavor, string.Empty) == "RequestAlliance";
        }

        public bool IsSupportResponse()
        {
            string flavor = GetAttributeValue<string>(IronAttributes.GameLogFlavor, string.Empty);
            // Accepts both the responder's own answer (Accept/Reject) and the notice of that
            // answer's outcome (RequestAccepted/RequestRejected).
            return flavor == "AcceptSupport" || flavor == "RejectSupport" || flavor == "SupportRequestAccepted" || flavor == "SupportRequestRejected";
        }

        public bool IsLocalSupportNotification()
        {
            // Matches the flavor of the notice that a request was sent.
            return GetAttributeValue<string>(IronAttributes.GameLogFlavor, string.Empty) == "SupportRequestSent";
        }

        public bool IsLocalAllianceNotification()
        {
            return GetAttributeValue<string>(IronAttributes.GameLogFlavor, string.Empty) == "AllianceRequestSent";
        }

        public bool IsAllianceResponse()
        {
            string flavor = GetAttributeValue<string>(IronAttributes.GameLogFlavor, string.Empty);
            // Mirrors IsSupportResponse with the alliance flavor strings.
            return flavor == "AcceptAlliance" || flavor == "RejectAlliance" || flavor == "AllianceRequestAccepted" || flavor == "AllianceRequestRejected";
        }

        public AccountID GetRequester()
        {
            return GetAttributeValue<AccountID>(IronAttributes.GameLogRequester, AccountID.Empty);
        }
        
        public LogTypes GetLogType()
        {
            return GetAttributeValue<LogTypes>(IronAttributes.LogType, LogTypes.None);
        }
        
        public AccountID GetReceiver()
        {
            return GetAttributeValue<AccountID>(IronAttributes.GameLogReceiver, AccountID.Empty);
        }

        public int GetID()
        {
            // Returns -1 when the ID is unset. Equals treats any value of 0 or below as having no
            // ID.
            return GetAttributeValue<int>(IronAttributes.GameLogID, -1);
        }

        public EntityID GetRegion()
        {
            return GetAttributeValue<EntityID>(IronAttributes.EntityIDAttribute, EntityID.Empty);
        }

        public bool IsReconnect()
        {
            return GetAttributeValue<bool>(IronAttributes.IsReconnect, false);
        }

        public int GetVersion()
        {
            return GetAttributeValue<int>(IronAttributes.GameLogVersion, -1);
        }

        public GameLogMessage WithFlavor(string flavor)
        {
            Has(IronAttributes.GameLogFlavor, flavor);
            return this;
        }

        public GameLogMessage WithRequester(AccountID requester)
        {
            Has(IronAttributes.GameLogRequester, requester);
            return this;
        }

        public GameLogMessage WithReceiver(AccountID receiver)
        {
            Has(IronAttributes.GameLogReceiver, receiver);
            return this;
        }

        public GameLogMessage WithRound(int round)
        {
            Has(IronAttributes.Round, round);
            return this;
        }

        public GameLogMessage WithRandomID()
        {
            Random random = new Random();
            // Next(32767) gives 0 to 32766. A result of 0 counts as no ID in Equals.
            int id = random.Next(32767);
           
            Has(IronAttributes.GameLogID, id);
            return this;
        }

        public GameLogMessage WithLogType(LogTypes type)
        {
            
            Has(IronAttributes.LogType, type);
            return this;
        }
        
        public GameLogMessage WithLogText(string text)
        {
            // Wraps the text with no variables. GetText later returns this wrapper's Value.
            Has(IronAttributes.LogText, new LocalizableTextVariables(text));
            
            return this;
        }

        public GameLogMessage WithLogText(string text, TextVariables textVars)
        {
            Has(IronAttributes.LogText, new LocalizableTextVariables(text, textVars));
            
            return this;
        }

        public GameLogMessage WithID(int id)
        {
            Has(IronAttributes.GameLogID, id);
            return this;
        }

        public GameLogMessage WithRegion(EntityID id)
        {
            Has(IronAttributes.EntityIDAttribute, id);
            return this;
        }

        public GameLogMessage WithIsReconnect(bool isReconnect)
        {
            Has(IronAttributes.IsReconnect, isReconnect);
            return this;
        }
        
        public GameLogMessage WithVersion(int version)
        {
            Has(IronAttributes.GameLogVersion, version);
            return this;
        }

        public bool Equals(GameLogMessage other)
        {
            if (other == null)
            {
                return false;
            }

            // Only this instance's ID decides whether IDs are compared. For example, this ID 5 and
            // other -1 gives false, but this -1 and other 5 skips the ID check.
            bool validID = GetID() > 0;
            bool idsMatch = true;

            if (validID)
            {
                idsMatch =  GetID() == other.GetID();
            }
            
            // String == compares by value, so two separately built messages with the same flavor
            // and text can be equal.
            return idsMatch && GetFlavor() == other.GetFlavor() && GetText() == other.GetText();
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }
            
            // A message compared with itself returns true here without reading any attributes.
            if (ReferenceEquals(this, obj)) return true;

            // Requires the exact runtime type, so a subclass instance never equals a
            // GameLogMessage.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((GameLogMessage)obj);
        }

        public override int GetHashCode()
        {
            // Leaves out the ID, which Equals may ignore, so messages that are equal still get the
            // same hash.
            return GetFlavor().GetHashCode() + GetText().GetHashCode();
        }
    }
}
