/*
 * Carries a creator and a creation date, and builds an instance filled from the single available
 * option.
 */
using System;

namespace Models.BasicData
{
    public class CreationDto
    {
        public enum FillOptions
        {
            CreationProperties
        }

        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }

        public static CreationDto CreateFactory(int actionBy, DateTime actionDate, FillOptions fillOption)
        {
            switch (fillOption)
            {
                case FillOptions.CreationProperties:
                    return new CreationDto
                    {
                        CreatedBy = actionBy,
                        CreationDate = actionDate
                    };


                // Reached only by an int cast to FillOptions outside its one named value; it
                // returns both fields null.
                default:
                    return new CreationDto();
            }


        }

    }
}
