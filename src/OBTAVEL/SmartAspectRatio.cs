using UnityEngine;

namespace OBTAVEL
{
	[RequireComponent(typeof(Camera))]
	public class SmartAspectRatio : MonoBehaviour 
	{
		/// <summary>
		/// Reference aspect: Height and Half scale the camera size relative to 16:9.
		/// </summary>
		private const float defaultAspect = 16.0f/9.0f;

		public Aspect[] aspects = new[] {
			new Aspect(18, 9, IncreaseType.Half),
			new Aspect(16, 9, IncreaseType.Width),
			new Aspect(17, 10, IncreaseType.Height),
			new Aspect(16, 10, IncreaseType.Height),
			new Aspect(3, 2, IncreaseType.Half),
			new Aspect(4, 3, IncreaseType.Half),
		};

		[System.Serializable]
		public struct Aspect
		{
			public int x;
			public int y;
			public IncreaseType type;

			public Aspect(int x, int y, IncreaseType type)
			{
				this.x = x;
				this.y = y;
				this.type = type;
			}
		}

		public enum IncreaseType
		{
			/// <summary>
			/// Размер камеры не изменяется, тем самым увеличивается ширина камеры
			/// </summary>
			Width,
			/// <summary>
			/// Расчет увеличения размера камеры происходит исходя из соотношения сторон экрана
			/// равномерно распределенного между соотношением сторон 16/9 и текущими гораздо более квадратными сторонами
			/// </summary>
			Half,
			/// <summary>
			/// Размер камеры сохраняется такой же, как при соотношении 16/9, что равносильно увеличению
			/// высоты просматриваемой камерой плоскости при минимальном уменьшении ширины просматриваемой камерой плоскости
			/// </summary>
			Height
		}

		private void Awake()
		{
			Camera cam = GetComponent<Camera>();
			float aspect = cam.aspect;

			IncreaseType type = IncreaseType.Width;
			foreach (Aspect current in aspects)
			{
				// Exact float comparison: a screen matches an entry only if cam.aspect equals x/y
				// exactly. If several match, the last one wins. With no match, the size is
				// unchanged.
				if (aspect == (float) current.x/(float) current.y)
				{
					type = current.type;
				}
			}

			cam.orthographicSize = SizeForAspect(cam.orthographicSize, cam.aspect, type);
			// Removed after one adjustment, so later resolution changes are not handled.
			Destroy(this);
		}

		public static float SizeForAspect(float size, float aspect, IncreaseType type)
		{
			switch (type)
			{
				default: return size;
				case IncreaseType.Height:
					// Example: size 5 at 4:3 (1.333) gives 5 × 1.778 / 1.333 = 6.67.
					return size * defaultAspect / aspect;
				case IncreaseType.Half:
					// Uses the midpoint between 16:9 and the screen aspect. For 4:3 that is 1.556,
					// so size 5 becomes 5.71.
					float halved = aspect + (defaultAspect - aspect) * 0.5f;
					return size * defaultAspect / halved;
			}
		}
	}
}
