namespace BildVerarbeitung
{
    /// <summary>
    /// the direction in which CConverter takes the elements of a sorted list
    /// </summary>
    enum ESortDirection
    {
        Ascending,
        /// <summary>
        /// the smallest values come first; CConverter returns their indices.
        /// </summary>
        Descending
    }
}
