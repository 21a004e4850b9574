/*
 * Produces a new random GUID in its standard hyphenated string form.
 */
using System;

namespace Evvoto.Framework
{
    public class GUIDGenerator : IGUIDGenerator
	{
        public GUIDGenerator()
        {}

        public string GenerateCode()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
