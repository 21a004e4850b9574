using System;

namespace Evvoto.Framework
{
    /// <summary>
    /// Marks a member for review; CheckForCodeReviewsCommand logs each one it finds.
    /// </summary>
    public class CodeReview : Attribute
    {
    }
}
