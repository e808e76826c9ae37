/*
 * A plain holder of per-tire effect state; the marks index and the particle time start at -1.
 */
using UnityEngine;

namespace EVP
{
	public class TireFxData
	{
		public TireMarksRenderer	lastRenderer;
		public float			marksDelta;
		public int			lastMarksIndex		= -1;
		
		public TireParticleEmitter	lastEmitter;
		public float			lastParticleTime	= -1;
		
		public float			slipTime;
	}
}
