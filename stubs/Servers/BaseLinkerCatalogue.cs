// Stand-in for the BaseLinker API, catalogue methods: the storage list, categories and products of
// the one storage "bl_1", kept in memory and changed only through these methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace Servers
{
    partial class BaseLinkerApi
    {
        const string StorageId = "bl_1";
        const int ProductsPerPage = 1000;
        readonly SortedDictionary<int, JObject> categories = new SortedDictionary<int, JObject>();
        readonly SortedDictionary<int, JObject> products = new SortedDictionary<int, JObject>();
        int lastCategoryId, lastProductId;

        /// <summary>The storage's methods are the API methods this class answers.</summary>
        JObject getStoragesList(JObject parameters)
        {
            var methods = GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(IsApiMethod).Select(m => m.Name).OrderBy(n => n);
            // This stub always reports this one storage under a fixed name, while BaseLinker's
            // getStoragesList lists the storages set up in the account.
            var storage = new JObject { ["storage_id"] = StorageId, ["name"] = "Magazyn BaseLinker", ["methods"] = new JArray(methods) };
            return new JObject { ["storages"] = new JArray(storage) };
        }

        static void CheckStorage(JObject parameters)
        {
            if ((string)parameters["storage_id"] != StorageId)
                throw new ApiError("ERROR_STORAGE_ID", "Invalid storage identifier");
        }

        JObject getCategories(JObject parameters)
        {
            CheckStorage(parameters);
            return new JObject { ["storage_id"] = StorageId, ["categories"] = new JArray(categories.Values) };
        }

        /// <summary>Adds a category, or renames/moves the one given by category_id.</summary>
        JObject addCategory(JObject parameters)
        {
            CheckStorage(parameters);
            var id = (int?)parameters["category_id"];
            var parent = (int?)parameters["parent_id"] ?? 0;
            if (string.IsNullOrWhiteSpace((string)parameters["name"]))
                throw new ApiError("ERROR_NAME", "Category name is required");
            if ((id != null && !categories.ContainsKey(id.Value)) || (parent != 0 && !categories.ContainsKey(parent)))
                throw new ApiError("ERROR_CATEGORY_ID", "Invalid category identifier");
            id = id ?? (lastCategoryId = NewId(lastCategoryId));
            categories[id.Value] = new JObject { ["category_id"] = id, ["name"] = parameters["name"], ["parent_id"] = parent };
            return new JObject { ["storage_id"] = StorageId, ["category_id"] = id };
        }

        /// <summary>Deletes a category; its products are left without a category.</summary>
        JObject deleteCategory(JObject parameters)
        {
            CheckStorage(parameters);
            if (!categories.Remove((int?)parameters["category_id"] ?? 0))
                throw new ApiError("ERROR_CATEGORY_ID", "Invalid category identifier");
            foreach (var product in products.Values.Where(p => (int?)p["category_id"] == (int)parameters["category_id"]))
                product["category_id"] = 0;
            return new JObject();
        }

        /// <summary>
        /// Adds a product, or updates the one given by product_id (or, for a new one, by its SKU)
        /// with the fields sent. Images go as "url:..." or "data:..."; others are warned of and left out.
        /// </summary>
        JObject addProduct(JObject parameters)
        {
            CheckStorage(parameters);
            var fields = (JObject)parameters.DeepClone();
            fields.Remove("storage_id");
            fields.Remove("product_id");
            var id = (int?)parameters["product_id"]
                ?? products.Where(p => fields["sku"] != null && (string)p.Value["sku"] == (string)fields["sku"]).Select(p => (int?)p.Key).FirstOrDefault();
            if (id != null && !products.ContainsKey(id.Value))
                throw new ApiError("ERROR_PRODUCT_ID", "Invalid product identifier");
            if (id == null && string.IsNullOrWhiteSpace((string)fields["name"]))
                throw new ApiError("ERROR_NAME", "Product name is required");
            var category = (int?)fields["category_id"] ?? 0;
            if (category != 0 && !categories.ContainsKey(category))
                throw new ApiError("ERROR_CATEGORY_ID", "Invalid category identifier");
            var warnings = new JObject();
            if (fields["images"] is JArray images)
            {
                var good = images.Select(i => (string)i).Where(i => i != null && (i.StartsWith("url:") || i.StartsWith("data:"))).ToList();
                foreach (var bad in images.Select((image, index) => (image: (string)image, index)).Where(i => !good.Contains(i.image)))
                    warnings[bad.index.ToString()] = "Nieprawidłowy format zdjęcia: " + bad.image;
                fields["images"] = new JArray(good);
            }
            id = id ?? (lastProductId = NewId(lastProductId));
            if (!products.TryGetValue(id.Value, out var product))
                products[id.Value] = product = new JObject { ["product_id"] = id, ["category_id"] = 0, ["quantity"] = 0 };
            product.Merge(fields);
            return new JObject { ["storage_id"] = StorageId, ["product_id"] = id, ["warnings"] = warnings.HasValues ? new JObject { ["images"] = warnings } : new JObject() };
        }

        JObject deleteProduct(JObject parameters)
        {
            CheckStorage(parameters);
            if (!products.Remove((int?)parameters["product_id"] ?? 0))
                throw new ApiError("ERROR_PRODUCT_ID", "Invalid product identifier");
            return new JObject();
        }

        /// <summary>The full data of the products asked for that exist, keyed by id.</summary>
        JObject getProductsData(JObject parameters)
        {
            CheckStorage(parameters);
            var found = new JObject();
            foreach (var id in parameters["products"]?.Values<int>() ?? Enumerable.Empty<int>())
                if (products.TryGetValue(id, out var product))
                    found[id.ToString()] = product.DeepClone();
            return new JObject { ["storage_id"] = StorageId, ["products"] = found };
        }

        /// <summary>One page (1000 products, from 1) of the products that pass the filters, sorted.</summary>
        JObject getProductsList(JObject parameters)
        {
            CheckStorage(parameters);
            string Filter(string name) => (string)parameters["filter_" + name];
            decimal? Number(string name) => (decimal?)parameters["filter_" + name];
            var list = products.Values.Where(p =>
                (Filter("id") == null || (string)p["product_id"] == Filter("id")) &&
                (Filter("category_id") == null || (string)p["category_id"] == Filter("category_id")) &&
                (Filter("ean") == null || (string)p["ean"] == Filter("ean")) &&
                (Filter("sku") == null || (string)p["sku"] == Filter("sku")) &&
                (Filter("name") == null || ((string)p["name"] ?? "").IndexOf(Filter("name"), StringComparison.OrdinalIgnoreCase) >= 0) &&
                (Number("price_from") == null || ((decimal?)p["price_brutto"] ?? 0) >= Number("price_from")) &&
                (Number("price_to") == null || ((decimal?)p["price_brutto"] ?? 0) <= Number("price_to")) &&
                (Number("quantity_from") == null || (int)p["quantity"] >= Number("quantity_from")) &&
                (Number("quantity_to") == null || (int)p["quantity"] <= Number("quantity_to")) &&
                (Number("available") != 1 || (int)p["quantity"] > 0));
            var sort = (Filter("sort") ?? "id ASC").Split(' ');
            var field = sort[0] == "id" ? "product_id" : sort[0] == "price" ? "price_brutto" : sort[0];
            Func<JObject, JValue> key = p => p[field] as JValue ?? JValue.CreateNull();
            list = sort.Last() == "DESC" ? list.OrderByDescending(key) : list.OrderBy(key);
            var page = ((int?)parameters["page"] ?? 1) - 1;
            var fields = new[] { "product_id", "ean", "sku", "name", "quantity", "price_brutto" };
            var rows = list.Skip(page * ProductsPerPage).Take(ProductsPerPage)
                .Select(p => new JObject(fields.Where(f => p[f] != null).Select(f => new JProperty(f, p[f]))));
            return new JObject { ["storage_id"] = StorageId, ["products"] = new JArray(rows) };
        }

        /// <summary>Sets the gross price, wholesale net price and VAT rate of each product sent.</summary>
        JObject updateProductsPrices(JObject parameters)
        {
            CheckStorage(parameters);
            var counter = 0;
            var warnings = new JObject();
            foreach (JObject update in parameters["products"] ?? new JArray())
            {
                if (!products.TryGetValue((int)update["product_id"], out var product))
                {
                    warnings[(string)update["product_id"]] = "Nie znaleziono produktu";
                    continue;
                }
                foreach (var name in new[] { "price_brutto", "price_wholesale_netto", "tax_rate" })
                    if (update[name] != null)
                        product[name] = update[name];
                counter++;
            }
            return new JObject { ["counter"] = counter, ["warnings"] = warnings };
        }
    }
}
