/*
 * Stand-in for the CMS's form-editing widget, with only the members alloy-hideTabs/FormEditing calls.
 */
define(["dojo/_base/declare"], function (declare) {
    return declare(null, {
        constructor: function (params) {
            declare.safeMixin(this, params);
            this.values = {};
        },

        onPropertyChange: function (propertyName, value) {
            this.values[propertyName] = value;
        },

        reloadForm: function () {
            this.metadata = this.fetchMetadata();
        }
    });
});
