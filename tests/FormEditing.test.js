/*
 * Loads alloy-hideTabs/FormEditing by the path module.config gives it and checks which changes reload.
 */
const test = require("node:test");
const assert = require("node:assert");
const fs = require("fs");
const path = require("path");

const site = path.join(__dirname, "../src/AlloyTemplates");
global.dojoConfig = {
    async: true,
    packages: [{ name: "dojo", location: path.dirname(require.resolve("dojo/dojo.js")) }],
    paths: {
        "alloy-hideTabs": path.join(site, "ClientResources", /path="([^"]+)"/.exec(fs.readFileSync(path.join(site, "module.config"), "utf8"))[1]),
        "epi-cms": path.join(__dirname, "../stubs/epi-cms")
    }
};
require("dojo/dojo.js");

test("a change of a property flagged requiresLayoutRefresh reloads the form, another doesn't", async () => {
    const FormEditing = await new Promise((resolve) => global.require(["alloy-hideTabs/FormEditing"], resolve));
    const metadata = { properties: [
        { propertyName: "ShowSeo", editorConfiguration: { requiresLayoutRefresh: true } },
        { propertyName: "MetaTitle", editorConfiguration: {} }] };
    let fetched = 0;
    const form = new FormEditing({ metadata: metadata, fetchMetadata: () => { fetched++; return metadata; } });

    form.onPropertyChange("MetaTitle", "News");
    assert.strictEqual(fetched, 0);
    form.onPropertyChange("ShowSeo", true);
    assert.strictEqual(fetched, 1);
    assert.deepStrictEqual(form.values, { MetaTitle: "News", ShowSeo: true });
});
