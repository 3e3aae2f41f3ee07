/*
 * Models one row of ground temperature data: a depth, three soil properties and twelve monthly
 * average temperatures, each of them optional. Parse splits a comma record through
 * ParsingUtilities and hands the pieces to ParseFromFields. ParseFromFields picks each column by
 * its position in the private Fields enum and passes the columns to the constructor in that same
 * order. ToString writes the sixteen values back in the same order with invariant number
 * formatting. Instances expose only getters and cannot change after construction.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace WeatherData {
    public class GroundTemperatureDepth {

        /// <summary>
        /// Member order is the column order: Depth is index 0, the soil values 1 to 3, January 4
        /// and December 15. ParseFromFields casts these members to indexes, so reordering or
        /// inserting a member moves every later column.
        /// </summary>
        enum Fields {
            Depth,
            SoilConductivity,
            SoilDensity,
            SoilSpecificHeat,
            JanuaryAverageGroundTemperature,
            FebruaryAverageGroundTemperature,
            MarchAverageGroundTemperature,
            AprilAverageGroundTemperature,
            MayAverageGroundTemperature,
            JuneAverageGroundTemperature,
            JulyAverageGroundTemperature,
            AugustAverageGroundTemperature,
            SeptemberAverageGroundTemperature,
            OctoberAverageGroundTemperature,
            NovemberAverageGroundTemperature,
            DecemberAverageGroundTemperature,
        }

        /// <summary>
        /// Counts the enum members during type initialization, giving 16, and follows the enum if
        /// members are added or removed. It is internal, so other types in the assembly can read
        /// the size of one record.
        /// </summary>
        internal static readonly int FieldCount = Enum.GetValues(typeof(Fields)).Length;

        /// <summary>
        /// A null here means ParseOptionalFloat gave no value for that column; ToString turns such
        /// a null back into an empty slot between commas.
        /// </summary>
        private readonly float? mDepth;
        private readonly float? mSoilConductivity;
        private readonly float? mSoilDensity;
        private readonly float? mSoilSpecificHeat;
        private readonly float? mJanuaryAverageGroundTemperature;
        private readonly float? mFebruaryAverageGroundTemperature;
        private readonly float? mMarchAverageGroundTemperature;
        private readonly float? mAprilAverageGroundTemperature;
        private readonly float? mMayAverageGroundTemperature;
        private readonly float? mJuneAverageGroundTemperature;
        private readonly float? mJulyAverageGroundTemperature;
        private readonly float? mAugustAverageGroundTemperature;
        private readonly float? mSeptemberAverageGroundTemperature;
        private readonly float? mOctoberAverageGroundTemperature;
        private readonly float? mNovemberAverageGroundTemperature;
        private readonly float? mDecemberAverageGroundTemperature;

        /// <summary>
        /// All sixteen parameters are positional and all of type float?, so swapping two arguments
        /// still compiles. Their order must match the Fields enum, because ParseFromFields passes
        /// the columns in enum order.
        /// </summary>
        public GroundTemperatureDepth(
            float? depth,
            float? soilConductivity,
            float? soilDensity,
            float? soilSpecificHeat,
            float? januaryAverageGroundTemperature,
            float? februaryAverageGroundTemperature,
            float? marchAverageGroundTemperature,
            float? aprilAverageGroundTemperature,
            float? mayAverageGroundTemperature,
            float? juneAverageGroundTemperature,
            float? julyAverageGroundTemperature,
            float? augustAverageGroundTemperature,
            float? septemberAverageGroundTemperature,
            float? octoberAverageGroundTemperature,
            float? novemberAverageGroundTemperature,
            float? decemberAverageGroundTemperature) {
            this.mDepth = depth;
            this.mSoilConductivity = soilConductivity;
            this.mSoilDensity = soilDensity;
            this.mSoilSpecificHeat = soilSpecificHeat;
            this.mJanuaryAverageGroundTemperature = januaryAverageGroundTemperature;
            this.mFebruaryAverageGroundTemperature = februaryAverageGroundTemperature;
            this.mMarchAverageGroundTemperature = marchAverageGroundTemperature;
            this.mAprilAverageGroundTemperature = aprilAverageGroundTemperature;
            this.mMayAverageGroundTemperature = mayAverageGroundTemperature;
            this.mJuneAverageGroundTemperature = juneAverageGroundTemperature;
            this.mJulyAverageGroundTemperature = julyAverageGroundTemperature;
            this.mAugustAverageGroundTemperature = augustAverageGroundTemperature;
            this.mSeptemberAverageGroundTemperature = septemberAverageGroundTemperature;
            this.mOctoberAverageGroundTemperature = octoberAverageGroundTemperature;
            this.mNovemberAverageGroundTemperature = novemberAverageGroundTemperature;
            this.mDecemberAverageGroundTemperature = decemberAverageGroundTemperature;
        }

        /// <summary>
        /// Getters only; together with the readonly backing fields, a constructed instance cannot
        /// be changed.
        /// </summary>
        public float? Depth { get { return mDepth; } }
        public float? SoilConductivity { get { return mSoilConductivity; } }
        public float? SoilDensity { get { return mSoilDensity; } }
        public float? SoilSpecificHeat { get { return mSoilSpecificHeat; } }
        public float? JanuaryAverageGroundTemperature { get { return mJanuaryAverageGroundTemperature; } }
        public float? FebruaryAverageGroundTemperature { get { return mFebruaryAverageGroundTemperature; } }
        public float? MarchAverageGroundTemperature { get { return mMarchAverageGroundTemperature; } }
        public float? AprilAverageGroundTemperature { get { return mAprilAverageGroundTemperature; } }
        public float? MayAverageGroundTemperature { get { return mMayAverageGroundTemperature; } }
        public float? JuneAverageGroundTemperature { get { return mJuneAverageGroundTemperature; } }
        public float? JulyAverageGroundTemperature { get { return mJulyAverageGroundTemperature; } }
        public float? AugustAverageGroundTemperature { get { return mAugustAverageGroundTemperature; } }
        public float? SeptemberAverageGroundTemperature { get { return mSeptemberAverageGroundTemperature; } }
        public float? OctoberAverageGroundTemperature { get { return mOctoberAverageGroundTemperature; } }
        public float? NovemberAverageGroundTemperature { get { return mNovemberAverageGroundTemperature; } }
        public float? DecemberAverageGroundTemperature { get { return mDecemberAverageGroundTemperature; } }

        /// <summary>
        /// Builds sixteen values joined by fifteen commas, with no trailing comma. InvariantInfo
        /// makes the decimal separator a period under any thread culture; a comma separator would
        /// split one value into two columns. A depth of 0.5 with every other value null prints as
        /// "0.5" followed by fifteen commas.
        /// </summary>
        public override string ToString() {
            StringBuilder b = new StringBuilder();
            // The null-conditional call yields a null string for a missing value, and
            // StringBuilder.Append with a null string adds nothing, so only the separators mark
            // the empty column.
            b.Append(Depth?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(SoilConductivity?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(SoilDensity?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(SoilSpecificHeat?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(JanuaryAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(FebruaryAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(MarchAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(AprilAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(MayAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(JuneAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(JulyAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(AugustAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(SeptemberAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(OctoberAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(NovemberAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            b.Append(",");
            b.Append(DecemberAverageGroundTemperature?.ToString(NumberFormatInfo.InvariantInfo));
            return b.ToString();
        }

        /// <summary>
        /// Text entry point: ParsingUtilities.SplitFields does the split and ParseFromFields does
        /// the column mapping, so both entry points share one mapping.
        /// </summary>
        public static GroundTemperatureDepth Parse(string source) {
            return ParseFromFields(ParsingUtilities.SplitFields(source));
        }

        /// <summary>
        /// Reads indexes 0 to 15 only. An array with fewer than sixteen entries throws
        /// IndexOutOfRangeException, and entries past index 15 are ignored. Each column goes
        /// through ParseOptionalFloat, so that method decides how an empty or malformed column is
        /// handled. It takes an array that is already split.
        /// </summary>
        internal static GroundTemperatureDepth ParseFromFields(string[] fields) {
            return new GroundTemperatureDepth(
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.Depth]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.SoilConductivity]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.SoilDensity]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.SoilSpecificHeat]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.JanuaryAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.FebruaryAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.MarchAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.AprilAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.MayAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.JuneAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.JulyAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.AugustAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.SeptemberAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.OctoberAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.NovemberAverageGroundTemperature]),
                ParsingUtilities.ParseOptionalFloat(fields[(int) Fields.DecemberAverageGroundTemperature]));
        }
    }
}
