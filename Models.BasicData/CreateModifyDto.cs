/*
 * Carries the creator, the modifier and their dates, and builds an instance with only one of those
 * pairs filled, picked by an option.
 */
using System;

namespace Models.BasicData
{
    public class CreateModifyDto
    {
        public enum FillOptions
        {
            CreationProperties,
            ModificationProperties,
        }

        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        /// <summary>
        /// For example, CreateFactory(7, d, ModificationProperties) gives ModifiedBy 7 and
        /// ModificationDate d, with both creation fields null; the default branch is reached only
        /// by a value cast outside the enum and returns all fields null.
        /// </summary>
        public static CreateModifyDto CreateFactory(int actionBy, DateTime actionDate, FillOptions fillOption)
        {
            switch (fillOption)
            {
                case FillOptions.CreationProperties:
                    return new CreateModifyDto
                    {
                        CreatedBy = actionBy,
                        CreationDate = actionDate
                    }; 

                case FillOptions.ModificationProperties:
                    return new CreateModifyDto
                    {
                        ModifiedBy = actionBy,
                        ModificationDate = actionDate
                    };

                default:
                    return new CreateModifyDto();
            }


        }

    }
}
