// Stands in for Unity IAP (UnityEngine.Purchasing), the in-app billing: only the members the scripts use.
// No store here. Initialize answers OnInitialized at once with the configured products. Every purchase answers
// OnPurchaseFailed (PaymentDeclined): nothing is paid. RestoreTransactions answers false (nothing restored).
// Test-only hook: UnityPurchasing.PayNextPurchaseForTest() makes the next InitiatePurchase pay (ProcessPurchase
// with that product) once; nothing in src/, views/ or the host calls it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum InitializationFailureReason { AppNotKnown = 2 }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum PurchaseProcessingResult { Complete }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public static class GooglePlay { public const string Name = "GooglePlay"; }
	public static class MacAppStore { public const string Name = "MacAppStore"; }

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	// Store name -> the product's id in that store.
	public class IDs : IEnumerable
	{
		Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				ids[store] = id;
		}
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		internal ProductDefinition(string id) { this.id = id; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }
		/// <summary>
		/// Every product is available to purchase here, whereas Unity IAP sets this flag from what
		/// the store reports.
		/// </summary>
		internal Product(ProductDefinition definition) { this.definition = definition; availableToPurchase = true; }
	}

	public class ProductCollection
	{
		List<Product> all;
		internal ProductCollection(List<Product> all) { this.all = all; }
		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> definitions = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		/// <summary>
		/// The product type and the store IDs are dropped, and only id is kept; Unity IAP uses the
		/// store IDs to find the product in each store.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			definitions.Add(new ProductDefinition(id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static bool payNext;

		// Test-only: the next InitiatePurchase pays.
		public static void PayNextPurchaseForTest() { payNext = true; }

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, builder.definitions.ConvertAll(d => new Product(d)));
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			IStoreListener listener;
			public ProductCollection products { get; private set; }
			public Store(IStoreListener listener, List<Product> all) { this.listener = listener; products = new ProductCollection(all); }

			public void InitiatePurchase(Product product)
			{
				if (payNext)
				{
					payNext = false;
					listener.ProcessPurchase(new PurchaseEventArgs(product));
				}
				else
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T ? (T)(object)this : default(T); }

			public void RestoreTransactions(Action<bool> callback) { callback(false); }
		}
	}
}
