/*
 * Base component that writes a subclass's values into a MaterialPropertyBlock on this object's
 * Renderer, so the shared material stays untouched. The renderer is looked up on Awake, then
 * retried on Update and OnValidate until it is found. Each lookup also applies the block.
 * GrabProps copies values back from the shared material through GetProperties.
 */
using UnityEngine;

namespace com.dravevik.general.materials
{
	[ExecuteInEditMode]
	public abstract class AbstractPropertyBlockSettings : MonoBehaviour
	{
		public bool setOnUpdate;

		protected bool _hasFoundRenderer;
		protected Renderer _renderer;
		protected MaterialPropertyBlock _materialPropertyBlock;

		public abstract void SetProperties(MaterialPropertyBlock propBlock);

		public abstract void GetProperties(Material material);

		public virtual void Awake()
		{
			FindRenderer();
		}

		public virtual void Update()
		{
			if (! _hasFoundRenderer) {
				FindRenderer();
			}
		}

		protected virtual void OnValidate()
		{
			if (! _hasFoundRenderer) {
				FindRenderer();
			}

			if (setOnUpdate) {
				DoPropertyBlock();
			}
		}

		private void FindRenderer()
		{
			_renderer = GetComponent<Renderer>();
			// A fresh block is made on every lookup, so values are always read back from the
			// renderer rather than kept here.
			_materialPropertyBlock = new MaterialPropertyBlock();
			_hasFoundRenderer = _renderer != null;
			DoPropertyBlock();
		}

		public void GrabProps()
		{
			FindRenderer();
			if (_renderer != null) {
				GetProperties(_renderer.sharedMaterial);
			}
		}

		public void Refresh()
		{
			DoPropertyBlock();
		}

		public void DoPropertyBlock()
		{
			if (_hasFoundRenderer) {
				// The renderer's current block is read first, so properties the subclass does not
				// set keep their values.
				_renderer.GetPropertyBlock(_materialPropertyBlock);
				SetProperties(_materialPropertyBlock);
				_renderer.SetPropertyBlock(_materialPropertyBlock);
			}
		}
	}
}
