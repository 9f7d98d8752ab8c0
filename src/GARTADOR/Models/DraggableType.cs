/*
 * Enumerates seven draggable kinds, numbered implicitly from zero in declaration order.
 */
using UnityEngine;



namespace GARTADOR.Models
{
	public enum DraggableType
	{
		ConcaveLens,
		ConvexLens,
		Mirror,
		Prisma,
		PitMirror,
		BumpMirror,
		Filter
	}
}
