/*
 * An extension method translating the networking House enum into the game's FamilyHouses enum.
 */
using IronCanis.networking.protobuf;

namespace IronCanis.data
{
    public static class FamilyHousesUtils
    {
        /// <summary>
        /// Each named house maps to the FamilyHouses value of the same name. House.None and any
        /// value without a case fall to FamilyHouses.None, so a newly added House needs a case
        /// here.
        /// </summary>
        public static FamilyHouses ToFamilyHouse(this House house)
        {
            switch (house)
            {
                case House.Stark:
                    return FamilyHouses.Stark;
                case House.Tyrell:
                    return FamilyHouses.Tyrell;
                case House.Baratheon:
                    return FamilyHouses.Baratheon;
                case House.Martell:
                    return FamilyHouses.Martell;
                case House.Greyjoy:
                    return FamilyHouses.Greyjoy;
                case House.Lannister:
                    return FamilyHouses.Lannister;
                case House.Arryn:
                    return FamilyHouses.Arryn;
                case House.Vassal:
                    return FamilyHouses.Vassal;
                case House.None:
                default:
                    return FamilyHouses.None;
            }
        }
    }
}
