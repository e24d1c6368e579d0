/*
 * The form-editing view that CustomFormEditing names: reloads the form, and with it the hidden tabs
 * and properties, when a property flagged requiresLayoutRefresh changes.
 */
define([
    "dojo/_base/declare",
    "dojo/_base/array",
    "epi-cms/contentediting/FormEditing"
], function (declare, array, FormEditing) {
    return declare([FormEditing], {
        onPropertyChange: function (propertyName, value) {
            this.inherited(arguments);
            var requiresLayoutRefresh = array.some(this.metadata.properties, function (property) {
                return property.propertyName === propertyName && property.editorConfiguration.requiresLayoutRefresh;
            });
            if (requiresLayoutRefresh) {
                this.reloadForm();
            }
        }
    });
});
