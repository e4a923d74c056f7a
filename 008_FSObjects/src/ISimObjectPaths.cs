/*
 * Contract whose single method returns a list of Ai path strings.
 */
using System.Collections.Generic;

namespace FSObjects
{
	public interface ISimObjectPaths
	{
		List<string> GetAiPaths();
	}
}
